/*
 * Decodes one group of server messages from a MemoryStream into public fields. Each class pairs a
 * static getCode with a read method. getCode's value equals 29 × 256 plus the second number in the
 * class name. read pulls fields in a fixed order through proto_util and the readLoop helpers of
 * the PCustomDataType element types. The stream's position moves forward with every field read. So
 * the order and width of each read must match the byte layout exactly, or every later field in
 * that message is decoded from the wrong bytes. No class writes data or keeps state beyond its own
 * fields.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Carries a remaining time, a type byte and a list of bytes. remainTime is an unsigned 16-bit
	/// value, so it ranges from 0 to 65535.
	/// </summary>
	public class GiftOnlineGiftMsg_29_5 : BaseProto
	{
		public GiftOnlineGiftMsg_29_5()
		{
			// The list is created here because read passes this instance to the loop reader
			// instead of assigning a new list. The same holds for every constructor in this file
			// that creates a list.
			this.list = new List<byte>();
		}

		/// <summary>
		/// Worked example of the code rule: 29 × 256 = 7424, and 7424 + 5 = 7429.
		/// </summary>
		public static int getCode()
		{
			return 7429;
		}

		/// <summary>
		/// Reads the ushort remainTime, then the single byte type, and only after both does it read
		/// the looped byte list.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.remainTime = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
			proto_util.readLoopUByte(msdata, this.list);
		}

		public ushort remainTime;

		public byte type;

		public List<byte> list;
	}

	public class GiftSignInfoMsg_29_3 : BaseProto
	{
		public GiftSignInfoMsg_29_3()
		{
		}

		public static int getCode()
		{
			return 7427;
		}

		/// <summary>
		/// Reads three single unsigned bytes in the order times, status, isPay, so each field
		/// ranges from 0 to 255.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.times = proto_util.readUByte(msdata);
			this.status = proto_util.readUByte(msdata);
			this.isPay = proto_util.readUByte(msdata);
		}

		public byte times;

		public byte status;

		public byte isPay;
	}

	public class GiftPayActivityInfoMsg_29_14 : BaseProto
	{
		public GiftPayActivityInfoMsg_29_14()
		{
			this.info = new List<PPayActivityInfo>();
		}

		public static int getCode()
		{
			return 7438;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is one looped list, with no scalar field before it.
			PPayActivityInfo.readLoop(msdata, this.info);
		}

		public List<PPayActivityInfo> info;
	}

	public class GiftLuckyRouletteInfoMsg_29_34 : BaseProto
	{
		public GiftLuckyRouletteInfoMsg_29_34()
		{
			this.info = new List<PLuckyRoulette>();
		}

		public static int getCode()
		{
			return 7458;
		}

		public void read(MemoryStream msdata)
		{
			PLuckyRoulette.readLoop(msdata, this.info);
		}

		public List<PLuckyRoulette> info;
	}

	public class GiftLuckyRouletteOpenMsg_29_36 : BaseProto
	{
		public GiftLuckyRouletteOpenMsg_29_36()
		{
		}

		public static int getCode()
		{
			return 7460;
		}

		/// <summary>
		/// Reads a ushort result code first and then five uint fields. The code-first layout is
		/// shared by the other messages here that carry a code field.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.goodsid = proto_util.readUInt(msdata);
			this.num = proto_util.readUInt(msdata);
			this.showid = proto_util.readUInt(msdata);
			this.shownum = proto_util.readUInt(msdata);
		}

		public ushort code;

		public uint id;

		public uint goodsid;

		public uint num;

		public uint showid;

		public uint shownum;
	}

	public class GiftLuckyRouletteOpenTenMsg_29_38 : BaseProto
	{
		public GiftLuckyRouletteOpenTenMsg_29_38()
		{
			this.goodsList = new List<PGoodsSimple>();
		}

		public static int getCode()
		{
			return 7462;
		}

		/// <summary>
		/// Unlike the single-draw message GiftLuckyRouletteOpenMsg_29_36, the items here arrive as
		/// a PGoodsSimple list instead of fixed goodsid and num fields.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PGoodsSimple.readLoop(msdata, this.goodsList);
		}

		public ushort code;

		public List<PGoodsSimple> goodsList;
	}

	public class GiftLuckyRouletteUpdateMsg_29_35 : BaseProto
	{
		public GiftLuckyRouletteUpdateMsg_29_35()
		{
			this.info = new List<PLuckyRouletteUpdate>();
		}

		public static int getCode()
		{
			return 7459;
		}

		public void read(MemoryStream msdata)
		{
			PLuckyRouletteUpdate.readLoop(msdata, this.info);
		}

		public List<PLuckyRouletteUpdate> info;
	}

	public class GiftLuckyRouletteLogMsg_29_45 : BaseProto
	{
		public GiftLuckyRouletteLogMsg_29_45()
		{
			this.log = new List<PLuckyRouletteLog>();
		}

		public static int getCode()
		{
			return 7469;
		}

		public void read(MemoryStream msdata)
		{
			// The uint id is the only scalar, and it is read before the log list.
			this.id = proto_util.readUInt(msdata);
			PLuckyRouletteLog.readLoop(msdata, this.log);
		}

		public uint id;

		public List<PLuckyRouletteLog> log;
	}

	public class GiftRechargeGiftMsg_29_74 : BaseProto
	{
		public GiftRechargeGiftMsg_29_74()
		{
			this.list = new List<PRechargeGift>();
		}

		public static int getCode()
		{
			return 7498;
		}

		public void read(MemoryStream msdata)
		{
			PRechargeGift.readLoop(msdata, this.list);
		}

		public List<PRechargeGift> list;
	}

	public class GiftRechargeGiftRewardMsg_29_75 : BaseProto
	{
		public GiftRechargeGiftRewardMsg_29_75()
		{
		}

		public static int getCode()
		{
			return 7499;
		}

		/// <summary>
		/// type is a one-byte read placed between two uint reads. Widening or narrowing it would
		/// shift index onto the wrong bytes.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.type = proto_util.readUByte(msdata);
			this.index = proto_util.readUInt(msdata);
		}

		public ushort code;

		public uint id;

		public byte type;

		public uint index;
	}

	public class GiftRechargeRewardMsg_29_86 : BaseProto
	{
		public GiftRechargeRewardMsg_29_86()
		{
		}

		public static int getCode()
		{
			return 7510;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// id is read as a ushort here, not as a uint like the other id fields in this file, so
			// it ranges from 0 to 65535.
			this.id = proto_util.readUShort(msdata);
		}

		public ushort code;

		public ushort id;
	}

	public class GiftRechargeInfoMsg_29_85 : BaseProto
	{
		public GiftRechargeInfoMsg_29_85()
		{
			this.list = new List<PGiftRecharge>();
		}

		public static int getCode()
		{
			return 7509;
		}

		public void read(MemoryStream msdata)
		{
			// value and time are both uint reads. Swapping them would still parse without error,
			// but each field would hold the other's number.
			this.value = proto_util.readUInt(msdata);
			this.time = proto_util.readUInt(msdata);
			PGiftRecharge.readLoop(msdata, this.list);
		}

		public uint value;

		public uint time;

		public List<PGiftRecharge> list;
	}

	public class GiftPayRankInfoMsg_29_51 : BaseProto
	{
		public GiftPayRankInfoMsg_29_51()
		{
			this.list = new List<PPayRankActivity>();
		}

		public static int getCode()
		{
			return 7475;
		}

		public void read(MemoryStream msdata)
		{
			// The payload is only the looped PPayActivityInfo-style list, here of PPayRankActivity
			// entries.
			PPayRankActivity.readLoop(msdata, this.list);
		}

		public List<PPayRankActivity> list;
	}

	public class GiftReturnLandingActivityMsg_29_59 : BaseProto
	{
		public GiftReturnLandingActivityMsg_29_59()
		{
			this.list = new List<PReturnLandingActivity>();
		}

		public static int getCode()
		{
			return 7483;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is one looped PReturnLandingActivity list.
			PReturnLandingActivity.readLoop(msdata, this.list);
		}

		public List<PReturnLandingActivity> list;
	}

	public class GiftReturnLandingActivityUpdateMsg_29_61 : BaseProto
	{
		public GiftReturnLandingActivityUpdateMsg_29_61()
		{
			this.list = new List<PReturnLandingActivityUpdate>();
		}

		public static int getCode()
		{
			return 7485;
		}

		public void read(MemoryStream msdata)
		{
			// The layout matches GiftReturnLandingActivityMsg_29_59, but with update entries of
			// type PReturnLandingActivityUpdate.
			PReturnLandingActivityUpdate.readLoop(msdata, this.list);
		}

		public List<PReturnLandingActivityUpdate> list;
	}

	public class GiftQqInviteFriendMsg_29_39 : BaseProto
	{
		public GiftQqInviteFriendMsg_29_39()
		{
			this.goodsList = new List<PGoodsSimple>();
			// content starts as string.Empty, so the field is non-null even before read runs.
			this.content = string.Empty;
		}

		public static int getCode()
		{
			return 7463;
		}

		/// <summary>
		/// Uses the same code-then-goods layout as GiftLuckyRouletteOpenTenMsg_29_38, followed by a
		/// trailing string read last.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PGoodsSimple.readLoop(msdata, this.goodsList);
			this.content = proto_util.readString(msdata);
		}

		public ushort code;

		public List<PGoodsSimple> goodsList;

		public string content;
	}

	public class GiftSdkBindRewardMsg_29_46 : BaseProto
	{
		public GiftSdkBindRewardMsg_29_46()
		{
		}

		public static int getCode()
		{
			return 7470;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// Here rewardState is read as an unsigned byte.
			this.rewardState = proto_util.readUByte(msdata);
		}

		public ushort code;

		public byte rewardState;
	}

	public class GiftSevenDayAchieveMsg_29_63 : BaseProto
	{
		public GiftSevenDayAchieveMsg_29_63()
		{
			this.list = new List<PAchieve>();
			this.dailyReward = new List<PSevenDayDailyReward>();
		}

		public static int getCode()
		{
			return 7487;
		}

		public void read(MemoryStream msdata)
		{
			// openDays comes before two lists read back to back. The second loop starts where the
			// first one ends, so the two calls must stay in this order.
			this.openDays = proto_util.readUShort(msdata);
			PAchieve.readLoop(msdata, this.list);
			PSevenDayDailyReward.readLoop(msdata, this.dailyReward);
		}

		public ushort openDays;

		public List<PAchieve> list;

		public List<PSevenDayDailyReward> dailyReward;
	}

	public class GiftSevenDayDailyRewardUpdateMsg_29_67 : BaseProto
	{
		public GiftSevenDayDailyRewardUpdateMsg_29_67()
		{
		}

		public static int getCode()
		{
			return 7491;
		}

		public void read(MemoryStream msdata)
		{
			// Reads a byte day, a uint n and a byte rewardState, in that order.
			this.day = proto_util.readUByte(msdata);
			this.n = proto_util.readUInt(msdata);
			this.rewardState = proto_util.readUByte(msdata);
		}

		public byte day;

		public uint n;

		public byte rewardState;
	}

	public class GiftSevenDayUpdateMsg_29_65 : BaseProto
	{
		public GiftSevenDayUpdateMsg_29_65()
		{
			this.doList = new List<uint>();
		}

		public static int getCode()
		{
			return 7489;
		}

		public void read(MemoryStream msdata)
		{
			// Reads two single bytes and a uint before the looped uint list.
			this.type = proto_util.readUByte(msdata);
			this.subtype = proto_util.readUByte(msdata);
			this.n = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, this.doList);
		}

		public byte type;

		public byte subtype;

		public uint n;

		public List<uint> doList;
	}

	public class GiftSpiltDownloadRewardMsg_29_62 : BaseProto
	{
		public GiftSpiltDownloadRewardMsg_29_62()
		{
		}

		public static int getCode()
		{
			return 7486;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// rewardState is read with readBool here, unlike the byte-typed rewardState in
			// GiftSdkBindRewardMsg_29_46 and GiftSevenDayDailyRewardUpdateMsg_29_67.
			this.rewardState = proto_util.readBool(msdata);
		}

		public ushort code;

		public bool rewardState;
	}

	public class GiftLuckyCatInfoMsg_29_120 : BaseProto
	{
		public GiftLuckyCatInfoMsg_29_120()
		{
			this.list = new List<PLuckyCat>();
		}

		public static int getCode()
		{
			return 7544;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is one looped PLuckyCat list.
			PLuckyCat.readLoop(msdata, this.list);
		}

		public List<PLuckyCat> list;
	}

	public class GiftLuckyCatLogMsg_29_122 : BaseProto
	{
		public GiftLuckyCatLogMsg_29_122()
		{
			this.list = new List<PLuckyCatLog>();
		}

		public static int getCode()
		{
			return 7546;
		}

		public void read(MemoryStream msdata)
		{
			// Uses the same id-then-log layout as GiftLuckyRouletteLogMsg_29_45, with PLuckyCatLog
			// entries.
			this.id = proto_util.readUInt(msdata);
			PLuckyCatLog.readLoop(msdata, this.list);
		}

		public uint id;

		public List<PLuckyCatLog> list;
	}

	public class GiftRechargeBuyInfoMsg_29_110 : BaseProto
	{
		public GiftRechargeBuyInfoMsg_29_110()
		{
			this.list = new List<PKeyValue>();
		}

		public static int getCode()
		{
			return 7534;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is one looped PKeyValue list.
			PKeyValue.readLoop(msdata, this.list);
		}

		public List<PKeyValue> list;
	}

	public class GiftRechargeBuyBuyMsg_29_114 : BaseProto
	{
		public GiftRechargeBuyBuyMsg_29_114()
		{
		}

		public static int getCode()
		{
			return 7538;
		}

		public void read(MemoryStream msdata)
		{
			// Only a result code is read; the message has no other payload.
			this.code = proto_util.readUShort(msdata);
		}

		public ushort code;
	}

	public class GiftStormDayMsg_29_103 : BaseProto
	{
		public GiftStormDayMsg_29_103()
		{
			this.list = new List<PStormDay>();
		}

		public static int getCode()
		{
			return 7527;
		}

		public void read(MemoryStream msdata)
		{
			// The whole payload is one looped PStormDay list.
			PStormDay.readLoop(msdata, this.list);
		}

		public List<PStormDay> list;
	}

	public class GiftLotteryJoinInfoMsg_29_99 : BaseProto
	{
		public GiftLotteryJoinInfoMsg_29_99()
		{
			this.drawLog = new List<PLotteryDrawLog>();
		}

		public static int getCode()
		{
			return 7523;
		}

		public void read(MemoryStream msdata)
		{
			// Reads code, id, then page and maxPage as single bytes (0 to 255 each), and only
			// after these the draw log list.
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.page = proto_util.readUByte(msdata);
			this.maxPage = proto_util.readUByte(msdata);
			PLotteryDrawLog.readLoop(msdata, this.drawLog);
		}

		public ushort code;

		public uint id;

		public byte page;

		public byte maxPage;

		public List<PLotteryDrawLog> drawLog;
	}
}
