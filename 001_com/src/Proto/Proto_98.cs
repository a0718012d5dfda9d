/*
 * Decodes guild slay messages from a MemoryStream into public fields. Each class pairs a static
 * getCode value with a read method that takes its fields from the stream's current position in one
 * fixed order. List fields are filled by the element type's own readLoop helper, which is given
 * the stream and the list that is already created.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace Proto {
	public class GuildSlayBattleInfoMsg_98_6 : BaseProto {
		public byte attackTime;
		public uint damage; //总伤害
		public byte strenTimes; //激情次数
		public List<PCustomDataType.PGuildSlayElem> map = new List<PCustomDataType.PGuildSlayElem> (); //地图

		public static int getCode () {
			return 25094;
		}

		/// <summary>
		/// Fields are read in a strict sequence with no markers between them, so reading them in
		/// another order or with another width would shift every value after it.
		/// </summary>
		public void read (MemoryStream msdata) {
			this.attackTime = proto_util.readUByte (msdata);
			this.damage = proto_util.readUInt (msdata);
			this.strenTimes = proto_util.readUByte (msdata);
			// The map list is read last, after the three scalar fields, so its elements start
			// where strenTimes ends.
			PCustomDataType.PGuildSlayElem.readLoop (msdata, this.map);
		}

	}

	public class GuildSlayBattleResultMsg_98_8 : BaseProto {
		public uint damage; //总伤害
		public uint star; //星
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue> (); //奖励

		public static int getCode () {
			return 25096;
		}

		/// <summary>
		/// Same layout idea as the battle info message: two uint values first, then the reward list
		/// filled in place.
		/// </summary>
		public void read (MemoryStream msdata) {
			this.damage = proto_util.readUInt (msdata);
			this.star = proto_util.readUInt (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, this.reward);
		}

	}

	public class GuildSlayBossHpMsg_98_4 : BaseProto {
		public uint hp;
		public uint hpFull;

		public static int getCode () {
			return 25092;
		}

		/// <summary>
		/// hp is read before hpFull, so a caller deriving a ratio such as 300 of 1200 (a quarter)
		/// must keep this pair in order.
		/// </summary>
		public void read (MemoryStream msdata) {
			this.hp = proto_util.readUInt (msdata);
			this.hpFull = proto_util.readUInt (msdata);
		}

	}

	public class GuildSlayBuyRoundTimesMsg_98_5 : BaseProto {
		public ushort code;

		public static int getCode () {
			return 25093;
		}

		public void read (MemoryStream msdata) {
			// Single ushort reply code and nothing after it, so this read consumes only that one
			// value.
			this.code = proto_util.readUShort (msdata);
		}

	}

	public class GuildSlayGetRewardMsg_98_13 : BaseProto {
		public ushort code; //领取奖励结果

		public static int getCode () {
			return 25101;
		}

		public void read (MemoryStream msdata) {
			this.code = proto_util.readUShort (msdata);
		}

	}

	public class GuildSlayInfoMsg_98_2 : BaseProto {
		public ushort roundTimes;
		public uint damage;
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue> (); //奖励

		public static int getCode () {
			return 25090;
		}

		public void read (MemoryStream msdata) {
			this.roundTimes = proto_util.readUShort (msdata);
			this.damage = proto_util.readUInt (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, this.reward);
		}

	}

	public class GuildSlayMyRankInfoMsg_98_3 : BaseProto {
		public ushort rank;
		public uint damage;
		public byte badge;
		public ushort personalRank;
		public uint personalDamage;

		public static int getCode () {
			return 25091;
		}

		/// <summary>
		/// Guild rank and damage come before the byte badge, then the personal pair, so the ushort,
		/// uint, byte, ushort, uint pattern must match the sender exactly.
		/// </summary>
		public void read (MemoryStream msdata) {
			this.rank = proto_util.readUShort (msdata);
			this.damage = proto_util.readUInt (msdata);
			this.badge = proto_util.readUByte (msdata);
			this.personalRank = proto_util.readUShort (msdata);
			this.personalDamage = proto_util.readUInt (msdata);
		}

	}

	public class GuildSlayPersonalRankMsg_98_12 : BaseProto {
		public byte page;
		public byte pageSum; //总页数
		public List<PCustomDataType.PGuildSlayPersonalRank> list = new List<PCustomDataType.PGuildSlayPersonalRank> ();

		public static int getCode () {
			return 25100;
		}

		/// <summary>
		/// page and pageSum are single bytes, so each value lies in 0 to 255, and the rank entries
		/// for that page follow them.
		/// </summary>
		public void read (MemoryStream msdata) {
			this.page = proto_util.readUByte (msdata);
			this.pageSum = proto_util.readUByte (msdata);
			PCustomDataType.PGuildSlayPersonalRank.readLoop (msdata, this.list);
		}

	}

	public class GuildSlayRankMsg_98_9 : BaseProto {
		public byte page;
		public byte pageSum; //总页数
		public List<PCustomDataType.PGuildSlayRank> list = new List<PCustomDataType.PGuildSlayRank> ();

		public static int getCode () {
			return 25097;
		}

		public void read (MemoryStream msdata) {
			this.page = proto_util.readUByte (msdata);
			this.pageSum = proto_util.readUByte (msdata);
			PCustomDataType.PGuildSlayRank.readLoop (msdata, this.list);
		}

	}

	public class GuildSlayStartBattleMsg_98_11 : BaseProto {
		public ushort code; //回复开始游戏结果

		public static int getCode () {
			return 25099;
		}

		public void read (MemoryStream msdata) {
			this.code = proto_util.readUShort (msdata);
		}

	}

	public class GuildSlayStateMsg_98_1 : BaseProto {
		public byte state;
		public uint restTime; //剩余时间

		public static int getCode () {
			return 25089;
		}

		/// <summary>
		/// state is a byte read before the uint remaining time.
		/// </summary>
		public void read (MemoryStream msdata) {
			this.state = proto_util.readUByte (msdata);
			this.restTime = proto_util.readUInt (msdata);
		}

	}

	public class GuildSlayStrenMsg_98_10 : BaseProto {
		public ushort code; //回复激情结果

		public static int getCode () {
			return 25098;
		}

		/// <summary>
		/// Like the other reply messages, this holds only a ushort result code.
		/// </summary>
		public void read (MemoryStream msdata) {
			this.code = proto_util.readUShort (msdata);
		}

	}
}
