/*
 * Declares client-side message classes for team dungeon and goods operations, each decoding one
 * incoming message body from a MemoryStream. Each class's getCode returns the numeric code of its
 * message, and most classes also repeat that value in a TYPE constant. A caller creates an
 * instance and calls read with the stream positioned at the body. read then pulls fields in a
 * fixed order through proto_util helpers, and list fields are filled by the element type's
 * readLoop or by a proto_util loop reader. The stream position is the only state shared between
 * these calls, so each field read starts where the previous one stopped.
 */
using System;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Holds the first-kill record of one map: the map id, a unix timestamp and the killers. TYPE
    /// and getCode both give 12555, which is 49*256+11 and so matches the _49_11 suffix. The other
    /// classes follow the same rule, for example 5*256+4 = 1284 for GoodsBatchUseMsg_5_4.
    /// </summary>
    public class TeamDungeonFirstKillerMsg_49_11 : BaseProto
    {
        public const int TYPE = 12555;
        public UInt32 mapId;
        public UInt32 unixtime;
        public List<PCustomDataType.PFirstKiller> killerList;
        /// <summary>
        /// Creating the list here means killerList is not null before read runs, or when the
        /// message lists no killers.
        /// </summary>
        public TeamDungeonFirstKillerMsg_49_11()
        {
            killerList = new List<PCustomDataType.PFirstKiller>();
        }
        public static int getCode()
        {
			return 12555;
		}
        /// <summary>
        /// Fields are read in exactly the order the sender wrote them; swapping two reads would
        /// shift every later field and misdecode the rest of the message.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			mapId = proto_util.readUInt(msdata);
			unixtime = proto_util.readUInt(msdata);
			// The repeated part comes last, so PFirstKiller.readLoop decodes the killer entries
			// into the list built by the constructor.
			PCustomDataType.PFirstKiller.readLoop(msdata,killerList);
		}
	}
    public class TeamDungeonGradeInfoMsg_49_14 : BaseProto
    {
        public const int TYPE = 12558;
        public List<PCustomDataType.PMemberGrade> list;
        public TeamDungeonGradeInfoMsg_49_14()
        {
            list = new List<PCustomDataType.PMemberGrade>();
        }
        public static int getCode()
        {
			return 12558;
		}
        /// <summary>
        /// The whole body is a single list of member grades, with no scalar fields before it.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			PCustomDataType.PMemberGrade.readLoop(msdata,list);
		}
	}
    public class TeamDungeonHalfwayEnterMapMsg_49_29 : BaseProto
    {
        public const int TYPE = 12573;
        public UInt16 code;
        public static int getCode()
        {
			return 12573;
		}
        public void read(System.IO.MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
    public class TeamDungeonInfoMsg_49_1 : BaseProto
    {
        public const int TYPE = 12545;
        public Byte sumUseTimes;
        public Byte maxTimes;
        public List<PCustomDataType.PTeamDungeon> dungeonList;
        public TeamDungeonInfoMsg_49_1()
        {
            dungeonList = new List<PCustomDataType.PTeamDungeon>();
        }
        public static int getCode()
        {
			return 12545;
		}
        public void read(System.IO.MemoryStream msdata){
			// Both counters come before the dungeon list and are stored as unsigned bytes, so
			// neither can exceed 255.
			sumUseTimes = proto_util.readUByte(msdata);
			maxTimes = proto_util.readUByte(msdata);
			PCustomDataType.PTeamDungeon.readLoop(msdata,dungeonList);
		}
	}
    /// <summary>
    /// Carries a team invitation with the leader's id, name, fight value, sex, job, level and vip.
    /// Its code 12552 is 49*256+8.
    /// </summary>
    public class TeamDungeonInviteMsg_49_8
    {
        public Byte channel;
        public UInt32 mapId;
        public UInt32 teamId;
        public UInt64 leaderId;
        public string leaderName;
        public UInt32 myFight;
        public Byte sex;
        public Byte job;
        public UInt16 lvl;
        public Byte vip;
        public TeamDungeonInviteMsg_49_8()
        {
            // leaderName starts as an empty string so it is not null until read assigns the
            // decoded name.
            leaderName = System.String.Empty;
        }
        public static int getCode()
        {
			return 12552;
		}
        public void read(System.IO.MemoryStream msdata){
			channel = proto_util.readUByte(msdata);
			mapId = proto_util.readUInt(msdata);
			teamId = proto_util.readUInt(msdata);
			// leaderId is a 64-bit value, so it is read with readULong rather than readUInt.
			leaderId = proto_util.readULong(msdata);
			leaderName = proto_util.readString(msdata);
			myFight = proto_util.readUInt(msdata);
			sex = proto_util.readUByte(msdata);
			job = proto_util.readUByte(msdata);
			// lvl is the only 16-bit field here; reading it with a reader of another width would
			// misalign the vip byte that follows.
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
		}
	}
    public class TeamDungeonKickOtherMsg_49_10
    {
        public UInt64 rid;
        public UInt16 code;
        public static int getCode()
        {
			return 12554;
		}
        /// <summary>
        /// In this message the role id precedes the result code, unlike the goods replies below,
        /// where code comes first.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			rid = proto_util.readULong(msdata);
			code = proto_util.readUShort(msdata);
		}
	}
    public class TeamDungeonMatchMsg_49_2 : BaseProto
    {
        public const int TYPE = 12546;
        public Byte type;
        public UInt32 mapId;
        public UInt16 code;
        public static int getCode()
        {
			return 12546;
		}
        /// <summary>
        /// Decodes a match reply: the match type byte, then the map id, then the result code.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			type = proto_util.readUByte(msdata);
			mapId = proto_util.readUInt(msdata);
			code = proto_util.readUShort(msdata);
		}
	}
    public class TeamDungeonMemberDamageMsg_49_7 : BaseProto
    {
        public const int TYPE = 12551;
        public List<PCustomDataType.PMemberDamage> list;
        public TeamDungeonMemberDamageMsg_49_7()
        {
            list = new List<PCustomDataType.PMemberDamage>();
        }
        public static int getCode()
        {
			return 12551;
		}
        public void read(System.IO.MemoryStream msdata){
			PCustomDataType.PMemberDamage.readLoop(msdata,list);
		}
	}
    public class TeamDungeonMirrorMsg_49_19 : BaseProto
    {
        public const int TYPE = 12563;
        public List<PCustomDataType.PRobot> list;
        public TeamDungeonMirrorMsg_49_19()
        {
            list = new List<PCustomDataType.PRobot>();
        }
        public static int getCode()
        {
			return 12563;
		}
        public void read(System.IO.MemoryStream msdata){
			// When the checksum check returns false, read returns before the loop. list then keeps
			// whatever it held, which is empty for a newly built instance, so an empty list alone
			// does not show whether the check passed.
			if(!proto_util.IsChecksumValid(msdata)) return;
			PCustomDataType.PRobot.readLoop(msdata,list);
		}
	}
    public class TeamDungeonNotifyEnterMapMsg_49_28 : BaseProto
    {
        public const int TYPE = 12572;
        public UInt32 mapId;
        public static int getCode()
        {
			return 12572;
		}
        public void read(System.IO.MemoryStream msdata){
			mapId = proto_util.readUInt(msdata);
		}
	}
    public class TeamDungeonPraiseInfoMsg_49_16 : BaseProto
    {
        public const int TYPE = 12560;
        public UInt32 num;
        public static int getCode()
        {
			return 12560;
		}
        public void read(System.IO.MemoryStream msdata){
			num = proto_util.readUInt(msdata);
		}
	}
    public class TeamDungeonPraiseMemberMsg_49_15 : BaseProto
    {
        public const int TYPE = 12559;
        public UInt16 code;
        public UInt64 roleId;
        public static int getCode()
        {
			return 12559;
		}
        public void read(System.IO.MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
		}
	}
    public class TeamDungeonQuitFlagMsg_49_30 : BaseProto
    {
        public const int TYPE = 12574;
        public Byte flag;
        public static int getCode()
        {
			return 12574;
		}
        public void read(System.IO.MemoryStream msdata){
			flag = proto_util.readUByte(msdata);
		}
	}
    public class TeamDungeonQuitTeamMsg_49_6
    {
        public Byte reason;
        public static int getCode()
        {
			return 12550;
		}
        /// <summary>
        /// reason is one unsigned byte and is the only field of this message.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			reason = proto_util.readUByte(msdata);
		}
	}
    public class TeamDungeonRecvPraiseMsg_49_17 : BaseProto
    {
        public const int TYPE = 12561;
        public UInt64 roleId;
        public string name;
        public TeamDungeonRecvPraiseMsg_49_17()
        {
            name = System.String.Empty;
        }
        public static int getCode()
        {
			return 12561;
		}
        /// <summary>
        /// name follows the fixed-width roleId; how far the string extends in the stream is decided
        /// by readString.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
		}
	}
    public class TeamDungeonResultMsg_49_20 : BaseProto
    {
        public const int TYPE = 12564;
        public static int getCode()
        {
			return 12564;
		}
        /// <summary>
        /// The body is empty: read consumes nothing from the stream, so this message carries no
        /// data besides its code 12564.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
		}
	}
    public class TeamDungeonSingleMatchStateMsg_49_26 : BaseProto
    {
        public Byte state;
        public static int getCode()
        {
			return 12570;
		}
        public void read(System.IO.MemoryStream msdata){
			state = proto_util.readUByte(msdata);
		}
	}
    public class TeamDungeonTaskCountMsg_49_27 : BaseProto
    {
        public const int TYPE = 12571;
        public UInt32 n;
        public UInt32 sum;
        public static int getCode()
        {
			return 12571;
		}
        /// <summary>
        /// n and sum are two separate 32-bit counts read back to back.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			n = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
		}
	}
    public class TeamDungeonTaskInfoMsg_49_23 : BaseProto
    {
        public Byte cycle;
        public Byte sumCycle;
        public UInt32 taskId;
        public List<PCustomDataType.PTeamTaskTrack> list;
        public TeamDungeonTaskInfoMsg_49_23()
        {
            list = new List<PCustomDataType.PTeamTaskTrack>();
        }
        public static int getCode()
        {
			return 12567;
		}
        /// <summary>
        /// cycle and sumCycle are bytes and taskId a 32-bit value; the task-track list closes the
        /// message.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			cycle = proto_util.readUByte(msdata);
			sumCycle = proto_util.readUByte(msdata);
			taskId = proto_util.readUInt(msdata);
			PCustomDataType.PTeamTaskTrack.readLoop(msdata,list);
		}
	}
    public class TeamDungeonTeamInfoMsg_49_5
    {
        public UInt32 teamId;
        public UInt32 mapId;
        public List<PCustomDataType.PTeamMember> list;
        public TeamDungeonTeamInfoMsg_49_5()
        {
            list = new List<PCustomDataType.PTeamMember>();
        }
        public static int getCode()
        {
			return 12549;
		}
        /// <summary>
        /// teamId is read before mapId here, while the invite message reads mapId before teamId, so
        /// each class must keep its own order.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			teamId = proto_util.readUInt(msdata);
			mapId = proto_util.readUInt(msdata);
			PCustomDataType.PTeamMember.readLoop(msdata,list);
		}
	}
    public class TeamDungeonUpdateTaskTrackMsg_49_25 : BaseProto
    {
        public List<PCustomDataType.PTeamTaskTrack> updateList;
        public TeamDungeonUpdateTaskTrackMsg_49_25()
        {
            updateList = new List<PCustomDataType.PTeamTaskTrack>();
        }
        public static int getCode()
        {
			return 12569;
		}
        public void read(System.IO.MemoryStream msdata){
			// updateList uses the same PTeamTaskTrack reader as the task info message, but has no
			// header fields before it.
			PCustomDataType.PTeamTaskTrack.readLoop(msdata,updateList);
		}
	}
    /// <summary>
    /// Reply to batch item use: the result code, the item id, the remaining count and the reward
    /// goods.
    /// </summary>
    public class GoodsBatchUseMsg_5_4 : BaseProto
    {
        public UInt16 code;
        public UInt32 id;
        public UInt16 restCount;
        public List<PCustomDataType.PGoodsSimple> rewardGoods;
        public GoodsBatchUseMsg_5_4()
        {
            rewardGoods = new List<PCustomDataType.PGoodsSimple>();
        }
        public static int getCode()
        {
			return 1284;
		}
        public void read(System.IO.MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			restCount = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata,rewardGoods);
		}
	}
    public class GoodsBuyEquipSetMsg_5_33
    {
        public UInt16 code;
        public List<byte> setList;
        public GoodsBuyEquipSetMsg_5_33()
        {
            setList = new List<byte>();
        }
        public static int getCode()
        {
			return 1313;
		}
        public void read(System.IO.MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			// setList holds raw bytes filled by readLoopUByte, not by an element type's readLoop.
			proto_util.readLoopUByte(msdata,setList);
		}
	}
    public class GoodsBuyNpcShopGoodsMsg_5_19 : BaseProto
    {
        public UInt16 code;
        public UInt16 id;
        public UInt32 goodsId;
        public UInt16 num;
        public static int getCode()
        {
			return 1299;
		}
        /// <summary>
        /// id is 16-bit while goodsId is 32-bit, so the two identifiers are read with different
        /// widths.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUShort(msdata);
		}
	}
    public class GoodsBuyQuicklyMsg_5_12 : BaseProto
    {
        public UInt16 code;
        public UInt32 goodsId;
        public UInt16 num;
        public static int getCode()
        {
			return 1292;
		}
        public void read(System.IO.MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUShort(msdata);
		}
	}
    public class GoodsBuyShopGoodsMsg_5_10 : BaseProto
    {
        public UInt16 code;
        public Byte type;
        public Byte pos;
        public static int getCode()
        {
			return 1290;
		}
        /// <summary>
        /// type and pos are single bytes that follow the result code.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			pos = proto_util.readUByte(msdata);
		}
	}
    /// <summary>
    /// Code 1313 is 5*256+33, the same value GoodsBuyEquipSetMsg_5_33 returns, since both classes
    /// carry the _5_33 suffix.
    /// </summary>
    public class GoodsCalcFightMsg_5_33 : BaseProto
    {
        public UInt16 code;
        public Byte repos;
        public List<PCustomDataType.PKeyValue64> list;
        public GoodsCalcFightMsg_5_33()
        {
            list = new List<PCustomDataType.PKeyValue64>();
        }
        public static int getCode()
        {
			return 1313;
		}
        public void read(System.IO.MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			repos = proto_util.readUByte(msdata);
			// The PKeyValue64 entries are decoded after repos, each by that type's own reader.
			PCustomDataType.PKeyValue64.readLoop(msdata,list);
		}
	}
    public class GoodsCalcSmeltFightMsg_5_36 : BaseProto
    {
        public UInt16 code;
        public Byte repos;
        public Byte smeltYpe;
        public UInt32 id;
        public List<UInt64> list;
        public GoodsCalcSmeltFightMsg_5_36()
        {
            list = new List<UInt64>();
        }
        public static int getCode()
        {
			return 1316;
		}
        /// <summary>
        /// Four scalar fields are read in sequence, with smeltYpe as one byte between repos and id,
        /// before readLoopULong fills list with 64-bit values.
        /// </summary>
        public void read(System.IO.MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			repos = proto_util.readUByte(msdata);
			smeltYpe = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			proto_util.readLoopULong(msdata,list);
		}
	}
}
