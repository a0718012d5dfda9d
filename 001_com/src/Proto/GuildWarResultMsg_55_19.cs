/*
 * Decodes the guild war result: guild rank byte, own rank byte, 32-bit score, then a totem ranking
 * list and a reward goods list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 55 -> 19 帮派战的结果
	public class GuildWarResultMsg_55_19 : BaseProto
	{
		public static int getCode() {return 14099;}

		public byte guildPos;
		public byte pos;
		public uint score;
		public List<PGuildWarTotemRank> list;
		
		public List<PGoodsSimple> reward;
		public GuildWarResultMsg_55_19()
		{
			list = new List<PGuildWarTotemRank>();
			reward = new List<PGoodsSimple>();
		}

		/// <summary>
		/// Fields must be read in exactly this order, since the two lists start after the fixed 6
		/// bytes (1 + 1 + 4) and any reordering misaligns everything after.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			guildPos = proto_util.readUByte(msdata);
			pos = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
			PGuildWarTotemRank.readLoop(msdata, list);
		
			PGoodsSimple.readLoop(msdata, reward);
		}

    }

}
