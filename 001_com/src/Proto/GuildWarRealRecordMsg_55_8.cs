/*
 * Reads a running battle record of eight fields in declaration order: player count, total score,
 * kills, assists, deaths, damage bonus, guild rank and guild score. Score and guild score use
 * readUInt; the rest use readUShort or readUByte.
 */
using System.IO;

namespace Proto
{
	// 55_8 GuildWarRealRecordMsg
	public class GuildWarRealRecordMsg_55_8:BaseProto{
		public static int getCode(){
			return 14088;
		}

		public byte roleNum;//角色人数
		public uint score;//总积分
		public ushort kill;//总击杀
		public ushort assist;//总助攻
		public ushort dead;//总死亡
		public ushort hurtAdd;//伤害加成
		public byte guildRank;//工会名次
		public uint guildScore;//工会积分
		public GuildWarRealRecordMsg_55_8()
		{
		}

		public void read(MemoryStream msdata)
		{
			roleNum = proto_util.readUByte (msdata);
			score = proto_util.readUInt (msdata);
			kill = proto_util.readUShort (msdata);
			assist = proto_util.readUShort (msdata);
			dead = proto_util.readUShort (msdata);
			hurtAdd = proto_util.readUShort (msdata);
			guildRank = proto_util.readUByte (msdata);
			guildScore = proto_util.readUInt (msdata);
		}
	}
}
