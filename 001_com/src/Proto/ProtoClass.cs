/*
 * Holds client-side message classes for the summon boss, grow task and team dungeon features. Each
 * class pairs a numeric message ID, returned by a static getCode, with a read method that fills
 * public fields from a MemoryStream. Scalars come through proto_util readers, and lists come
 * either through proto_util loop readers or through the readLoop helper of a PCustomDataType
 * element type. The fields are read in a fixed order, so the stream must sit at the start of the
 * message body and that order must match the sender's layout. Constructors create every list
 * before read runs, so callers never find a null collection.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	// msgID:12034
	public class SummonBossBetMsg_47_2 : BaseProto
	{
		public ushort code;
		public ushort id;
		public byte betRate;
		public List<uint> betBoss;

		public SummonBossBetMsg_47_2(){
			this.betBoss = new List<uint>();
		}

		public static int getCode()
		{
			// Static, so the ID can be looked up without an instance; SummonBossDoMsg_47_2 returns
			// the same 12034, so the value alone does not tell these two classes apart.
			return 12034;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
			this.betRate = proto_util.readUByte(msdata);
			// The list is read after the three fixed fields, and readLoopUInt fills the list
			// created in the constructor instead of returning a new one; how many elements it
			// takes is decided inside proto_util.
			proto_util.readLoopUInt(msdata, this.betBoss);
		}
	}

	// msgID:12039
	public class SummonBossDamageInfoMsg_47_7 : BaseProto
	{
		public ushort damageRate;
		public ushort awardRate;

		public SummonBossDamageInfoMsg_47_7(){
		}

		public static int getCode()
		{
			return 12039;
		}

		public void read(MemoryStream msdata)
		{
			this.damageRate = proto_util.readUShort(msdata);
			this.awardRate = proto_util.readUShort(msdata);
		}
	}

	// msgID:12034
	public class SummonBossDoMsg_47_2
	{
		public ushort code;
		public uint seqId;

		public SummonBossDoMsg_47_2(){
		}

		public static int getCode()
		{
			return 12034;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// seqId is read as a uint right after the ushort code.
			this.seqId = proto_util.readUInt(msdata);
		}
	}

	// msgID:12037
	public class SummonBossGetRewardMsg_47_5 : BaseProto
	{
		public ushort code;
		public ushort id;
		public byte type;

		public SummonBossGetRewardMsg_47_5(){
		}

		public static int getCode()
		{
			return 12037;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}

	// msgID:12033
	public class SummonBossInfoMsg_47_1 : BaseProto
	{
		public List<PCustomDataType.PRandomBoss> bossList;

		public SummonBossInfoMsg_47_1(){
			this.bossList = new List<PCustomDataType.PRandomBoss>();
		}

		public static int getCode()
		{
			return 12033;
		}

		public void read(MemoryStream msdata)
		{
			// Uses the element type's own readLoop rather than a proto_util reader;
			// SummonBossUpdateMsg_47_4 reads the same element type into the same kind of list.
			PCustomDataType.PRandomBoss.readLoop(msdata, this.bossList);
		}
	}

	// msgID:12038
	public class SummonBossLogMsg_47_6
	{
		public byte type;
		public List<PCustomDataType.PSummonLog> list;

		public SummonBossLogMsg_47_6(){
			this.list = new List<PCustomDataType.PSummonLog>();
		}

		public static int getCode()
		{
			return 12038;
		}

		public void read(MemoryStream msdata)
		{
			// The type byte comes before the log list, so it must be read first or every log entry
			// would start one position early.
			this.type = proto_util.readUByte(msdata);
			PCustomDataType.PSummonLog.readLoop(msdata, this.list);
		}
	}

	// msgID:12038
	public class SummonBossMoreInfoMsg_47_6 : BaseProto
	{
		public ushort id;
		public ushort countdown;
		public ushort bossHpRate;
		public uint map;
		public uint comfortReward;
		public uint reward;
		public List<uint> bossList;
		public List<ushort> betPrice;

		public SummonBossMoreInfoMsg_47_6(){
			this.bossList = new List<uint>();
			this.betPrice = new List<ushort>();
		}

		public static int getCode()
		{
			return 12038;
		}

		/// <summary>
		/// Six scalars are read in declaration order, then two lists. bossList is read as uints and
		/// betPrice as ushorts, so swapping the two loop calls would read the data with the wrong
		/// element width.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readUShort(msdata);
			this.countdown = proto_util.readUShort(msdata);
			this.bossHpRate = proto_util.readUShort(msdata);
			this.map = proto_util.readUInt(msdata);
			this.comfortReward = proto_util.readUInt(msdata);
			this.reward = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, this.bossList);
			proto_util.readLoopUShort(msdata, this.betPrice);
		}
	}

	// msgID:12041
	public class SummonBossNextTimeMsg_47_9
	{
		public List<PCustomDataType.PSummonNextTime> list;

		public SummonBossNextTimeMsg_47_9(){
			this.list = new List<PCustomDataType.PSummonNextTime>();
		}

		public static int getCode()
		{
			return 12041;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PSummonNextTime.readLoop(msdata, this.list);
		}
	}

	// msgID:12037
	public class SummonBossRankMsg_47_5
	{
		public uint seqId;
		public List<PCustomDataType.PSummonBossRank> rankList;

		public SummonBossRankMsg_47_5(){
			this.rankList = new List<PCustomDataType.PSummonBossRank>();
		}

		public static int getCode()
		{
			return 12037;
		}

		public void read(MemoryStream msdata)
		{
			// seqId precedes the rank list in the stream.
			this.seqId = proto_util.readUInt(msdata);
			PCustomDataType.PSummonBossRank.readLoop(msdata, this.rankList);
		}
	}

	// msgID:12035
	public class SummonBossRoundRewardMsg_47_3 : BaseProto
	{
		public uint myDamge;
		public List<PCustomDataType.PGoodsSimple> reward;

		public SummonBossRoundRewardMsg_47_3(){
			this.reward = new List<PCustomDataType.PGoodsSimple>();
		}

		public static int getCode()
		{
			return 12035;
		}

		public void read(MemoryStream msdata)
		{
			// myDamge is read before the reward list; SummonBossRoundRewardMsg_47_4 has the same
			// field order but reads PKeyValue items instead of PGoodsSimple.
			this.myDamge = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}

	// msgID:12036
	public class SummonBossRoundRewardMsg_47_4
	{
		public uint myDamge;
		public List<PCustomDataType.PKeyValue> reward;

		public SummonBossRoundRewardMsg_47_4(){
			this.reward = new List<PCustomDataType.PKeyValue>();
		}

		public static int getCode()
		{
			return 12036;
		}

		public void read(MemoryStream msdata)
		{
			this.myDamge = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
		}
	}

	// msgID:12040
	public class SummonBossTrackMsg_47_8
	{
		public uint seqId;
		public List<PCustomDataType.PSummonBossTrack> trackList;

		public SummonBossTrackMsg_47_8(){
			this.trackList = new List<PCustomDataType.PSummonBossTrack>();
		}

		public static int getCode()
		{
			return 12040;
		}

		public void read(MemoryStream msdata)
		{
			this.seqId = proto_util.readUInt(msdata);
			PCustomDataType.PSummonBossTrack.readLoop(msdata, this.trackList);
		}
	}

	// msgID:12036
	public class SummonBossUpdateMsg_47_4 : BaseProto
	{
		public List<PCustomDataType.PRandomBoss> bossList;

		public SummonBossUpdateMsg_47_4(){
			this.bossList = new List<PCustomDataType.PRandomBoss>();
		}

		public static int getCode()
		{
			return 12036;
		}

		public void read(MemoryStream msdata)
		{
			// Same body as SummonBossInfoMsg_47_1; the two classes differ only in the ID they
			// return.
			PCustomDataType.PRandomBoss.readLoop(msdata, this.bossList);
		}
	}

	// msgID:12039
	public class SummonBossUpdateMsg_47_7
	{
		public List<PCustomDataType.PSummonBoss> bossList;

		public SummonBossUpdateMsg_47_7(){
			this.bossList = new List<PCustomDataType.PSummonBoss>();
		}

		public static int getCode()
		{
			return 12039;
		}

		public void read(MemoryStream msdata)
		{
			// Shares ID 12039 with SummonBossDamageInfoMsg_47_7 but reads a PSummonBoss list
			// instead of two ushort fields, so the layout depends on which class is used to read
			// the message.
			PCustomDataType.PSummonBoss.readLoop(msdata, this.bossList);
		}
	}

	// msgID:12291
	public class GrowTaskGetRewardMsg_48_3 : BaseProto
	{
		public ushort code;
		public uint id;

		public GrowTaskGetRewardMsg_48_3(){
		}

		public static int getCode()
		{
			return 12291;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// Here id is read as a uint, whereas SummonBossGetRewardMsg_47_5 reads its id as a
			// ushort.
			this.id = proto_util.readUInt(msdata);
		}
	}

	// msgID:12289
	public class GrowTaskInfoMsg_48_1 : BaseProto
	{
		public List<PCustomDataType.PGrowTask> taskList;

		public GrowTaskInfoMsg_48_1(){
			this.taskList = new List<PCustomDataType.PGrowTask>();
		}

		public static int getCode()
		{
			return 12289;
		}

		public void read(MemoryStream msdata)
		{
			// GrowTaskUpdateMsg_48_2 uses the same reader and element type; the two differ only in
			// field name and ID.
			PCustomDataType.PGrowTask.readLoop(msdata, this.taskList);
		}
	}

	// msgID:12290
	public class GrowTaskUpdateMsg_48_2 : BaseProto
	{
		public List<PCustomDataType.PGrowTask> updateList;

		public GrowTaskUpdateMsg_48_2(){
			this.updateList = new List<PCustomDataType.PGrowTask>();
		}

		public static int getCode()
		{
			return 12290;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGrowTask.readLoop(msdata, this.updateList);
		}
	}

	// msgID:12568
	public class TeamDungeonAcceptTaskMsg_49_24 : BaseProto
	{
		public ushort code;

		public TeamDungeonAcceptTaskMsg_49_24(){
		}

		public static int getCode()
		{
			return 12568;
		}

		public void read(MemoryStream msdata)
		{
			// The whole body is one ushort code; TeamDungeonEnterMapAnswerMsg_49_24 returns the
			// same 12568 but reads four fields.
			this.code = proto_util.readUShort(msdata);
		}
	}

	// msgID:12557
	public class TeamDungeonActivityStateMsg_49_13 : BaseProto
	{
	    /// <summary>
	    /// TYPE repeats the value returned by getCode as a compile-time constant; nothing links the
	    /// two, so changing one means changing the other by hand.
	    /// </summary>
	    public const int TYPE = 12557;
		public byte state;

		public TeamDungeonActivityStateMsg_49_13(){
		}

		public static int getCode()
		{
			return 12557;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
		}
	}

	// msgID:12553
	public class TeamDungeonApplyInviteMsg_49_9
	{
		public ushort code;

		public TeamDungeonApplyInviteMsg_49_9(){
		}

		public static int getCode()
		{
			return 12553;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}

	// msgID:12556
	public class TeamDungeonCanInvitePeopleMsg_49_12
	{
		public List<ulong> relationList;
		public List<ulong> guildMemberList;

		public TeamDungeonCanInvitePeopleMsg_49_12(){
			this.relationList = new List<ulong>();
			this.guildMemberList = new List<ulong>();
		}

		public static int getCode()
		{
			return 12556;
		}

		public void read(MemoryStream msdata)
		{
			// relationList is read in full before guildMemberList starts, each through
			// readLoopULong into the list created in the constructor.
			proto_util.readLoopULong(msdata, this.relationList);
			proto_util.readLoopULong(msdata, this.guildMemberList);
		}
	}

	// msgID:12547
	public class TeamDungeonCancelMatchMsg_49_3 : BaseProto
	{
	    public const int TYPE = 12547;
		public ushort code;

		public TeamDungeonCancelMatchMsg_49_3(){
		}

		public static int getCode()
		{
			return 12547;
		}

		public void read(MemoryStream msdata)
		{
			// Same one-field body as TeamDungeonAcceptTaskMsg_49_24, under ID 12547.
			this.code = proto_util.readUShort(msdata);
		}
	}

	// msgID:12562
	public class TeamDungeonChangeMapMsg_49_18
	{
		public ushort code;
		public uint mapId;

		public TeamDungeonChangeMapMsg_49_18(){
		}

		public static int getCode()
		{
			return 12562;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// code comes before mapId here, the reverse of TeamDungeonCreateTeamMsg_49_4.
			this.mapId = proto_util.readUInt(msdata);
		}
	}

	// msgID:12548
	public class TeamDungeonCreateTeamMsg_49_4
	{
		public uint mapId;
		public ushort code;

		public TeamDungeonCreateTeamMsg_49_4(){
		}

		public static int getCode()
		{
			return 12548;
		}

		public void read(MemoryStream msdata)
		{
			this.mapId = proto_util.readUInt(msdata);
			// mapId is read before code, so the read order follows this message's own layout and
			// not the usual code-first pattern of the other messages.
			this.code = proto_util.readUShort(msdata);
		}
	}

	// msgID:12565
	public class TeamDungeonDamageRankMsg_49_21 : BaseProto
	{
	    public const int TYPE = 12565;
		public TeamDungeonDamageRankMsg_49_21(){
		}

		public static int getCode()
		{
			return 12565;
		}

		public void read(MemoryStream msdata)
		{
		}
	}

	// msgID:12568
	public class TeamDungeonEnterMapAnswerMsg_49_24
	{
		public ushort code;
		public ulong roleId;
		public string name;
		public bool isAgree;

		public TeamDungeonEnterMapAnswerMsg_49_24(){
			// name is set so it is non-null before read runs; read then replaces it with whatever
			// proto_util.readString returns.
			this.name = string.Empty;
		}

		public static int getCode()
		{
			return 12568;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
			// The string sits between the ulong roleId and the bool, so any change in how
			// readString consumes its length shifts the read of isAgree.
			this.name = proto_util.readString(msdata);
			this.isAgree = proto_util.readBool(msdata);
		}
	}

	// msgID:12566
	public class TeamDungeonEnterMapMsg_49_22 : BaseProto
	{
	    public const int TYPE = 12566;
		public ushort code;

		public TeamDungeonEnterMapMsg_49_22(){
		}

		public static int getCode()
		{
			return 12566;
		}

		public void read(MemoryStream msdata)
		{
			// Like the other single-code messages, this one reads just the ushort; the TYPE
			// constant above repeats 12566.
			this.code = proto_util.readUShort(msdata);
		}
	}

	// msgID:12567
	public class TeamDungeonEnterMapRequestMsg_49_23
	{
		public uint mapId;

		public TeamDungeonEnterMapRequestMsg_49_23(){
		}

		public static int getCode()
		{
			return 12567;
		}

		public void read(MemoryStream msdata)
		{
			// The body holds only the uint mapId, with no leading code, unlike most replies in
			// this group.
			this.mapId = proto_util.readUInt(msdata);
		}
	}
}
