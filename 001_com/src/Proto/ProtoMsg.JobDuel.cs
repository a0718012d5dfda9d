/*
 * Decodes server messages for the JobDuel, GuildRift, MagicLoop and GemProduce message groups from
 * a MemoryStream into public fields. Each class pairs a static getCode, which returns the fixed
 * integer identifying its message, with a read method. That method pulls values from the stream
 * one after another in the exact order they appear on the wire. It uses proto_util for single
 * values and PCustomDataType readLoop helpers for lists. Constructors create every list, and the
 * one string, before read runs. Both getCode and read are declared with new, which hides the
 * BaseProto members instead of overriding them, so only a call through the concrete type runs
 * these versions.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto{
/// <summary>
/// The read order is: two bytes, a ulong, a string, a ushort, a byte, three uints, a ulong, then a
/// uint. Inserting, removing or reordering one field shifts every value read after it.
/// </summary>
public class JobDuelMyVsMsg_102_15 : BaseProto{
	public byte state;                        // 成员状态 0:未参赛 1-16
	public byte countdown;                        // 开打倒计时，时间戳
	public ulong id;                        // uid
	public string name;                        // 名字
	public ushort lvl;                        // 等级
	public byte job;                        // 职业
	public uint weapon;                        // 武器外形
	public uint fashion;                        // 时装外形
	public uint wing;                        // 翅膀外形
	public ulong fightPoint;                        // 战力
	public uint serverId;                        // 服务器id
	
	/// <summary>
	/// Starts name as empty rather than null, so code that touches name before read runs still gets
	/// a string.
	/// </summary>
	public JobDuelMyVsMsg_102_15(){
		name = string.Empty;
	}
	public static new int getCode(){
		return 26127;
	}
	/// <summary>
	/// Each read call advances the stream position, so this method must start exactly at the first
	/// byte of this message's body.
	/// </summary>
	public new void read(MemoryStream msdata){
		state = proto_util.readUByte(msdata); //成员状态 0:未参赛 1-16
		countdown = proto_util.readUByte(msdata); //开打倒计时，时间戳
		id = proto_util.readULong(msdata); //uid
		name = proto_util.readString(msdata); //名字
		lvl = proto_util.readUShort(msdata); //等级
		job = proto_util.readUByte(msdata); //职业
		weapon = proto_util.readUInt(msdata); //武器外形
		fashion = proto_util.readUInt(msdata); //时装外形
		wing = proto_util.readUInt(msdata); //翅膀外形
		fightPoint = proto_util.readULong(msdata); //战力
		serverId = proto_util.readUInt(msdata); //服务器id
	}
}

/// <summary>
/// Has no fields; read consumes no bytes, so the message code alone carries the whole notification.
/// </summary>
public class JobDuelPkRobotResultMsg_102_10 : BaseProto{
	public new static int getCode(){
		return 26122;
	}
	public new void read(MemoryStream msdata){
	}
}

/// <summary>
/// Holds a robot list in the same PRobot form that GuildRiftEnemyMsg_103_6 uses.
/// </summary>
public class JobDuelPkTypeMsg_102_9 : BaseProto{
	public List<PCustomDataType.PRobot> robot;
	
	public JobDuelPkTypeMsg_102_9(){
		robot = new List<PCustomDataType.PRobot>();
	}
	public static new int getCode(){
		return 26121;
	}
	public new void read(MemoryStream msdata){
		// Only this reader in the group checks proto_util.IsChecksumValid first. When that returns
		// false, read returns at once and robot stays as it was, which is empty on a freshly
		// constructed instance.
		if(!proto_util.IsChecksumValid(msdata)) return;
		PCustomDataType.PRobot.readLoop(msdata, robot);
	}
}

/// <summary>
/// Holds three scalars: a ushort rank, a uint score and a byte state.
/// </summary>
public class JobDuelQualifyInfoMsg_102_2 : BaseProto{
	public ushort myRank;                        // 排名
	public uint score;                        // 积分
	public byte mopUpState;                        // 扫荡状态 0:未开始 1:进行中 2:已结束
	public static new int getCode(){
		return 26114;
	}
	public new void read(MemoryStream msdata){
		myRank = proto_util.readUShort(msdata); //排名
		score = proto_util.readUInt(msdata); //积分
		mopUpState = proto_util.readUByte(msdata); //扫荡状态 0:未开始 1:进行中 2:已结束
	}
}

public class JobDuelQualifyRankMsg_102_3 : BaseProto{
	public byte job;                        // 职业
	public byte section;                        // 分段
	public byte page;                        // 页数
	public byte sum;                        // 总页数
	public List<PCustomDataType.PJobDuelRank> list;                        // 战报
	
	public JobDuelQualifyRankMsg_102_3(){
		list = new List<PCustomDataType.PJobDuelRank>();
	}
	public static new int getCode(){
		return 26115;
	}
	/// <summary>
	/// The four header bytes job, section, page and sum come before the rank entries, so the list
	/// reader must run last.
	/// </summary>
	public new void read(MemoryStream msdata){
		job = proto_util.readUByte(msdata); //职业
		section = proto_util.readUByte(msdata); //分段
		page = proto_util.readUByte(msdata); //页数
		sum = proto_util.readUByte(msdata); //总页数
		PCustomDataType.PJobDuelRank.readLoop(msdata, list); //战报
	}
}

public class JobDuelSectionMsg_102_18 : BaseProto{
	public byte section;                        // 分段
	public static new int getCode(){
		return 26130;
	}
	public new void read(MemoryStream msdata){
		section = proto_util.readUByte(msdata); //分段
	}
}

/// <summary>
/// type uses the same 2 and 3 values as the VS result and score messages. index, times and diam
/// follow as a byte and two uints.
/// </summary>
public class JobDuelSeeTotalBetTimesMsg_102_14 : BaseProto{
	public ushort code;                        // 玩法id
	public byte job;                        // 职业
	public byte section;                        // 分段
	public byte type;                        // 类型 2:VS回合赛 3:全区晋级赛
	public byte index;                        // 下标
	public uint times;                        // 倍数
	public uint diam;                        // 钻石
	public static new int getCode(){
		return 26126;
	}
	public new void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata); //玩法id
		job = proto_util.readUByte(msdata); //职业
		section = proto_util.readUByte(msdata); //分段
		type = proto_util.readUByte(msdata); //类型 2:VS回合赛 3:全区晋级赛
		index = proto_util.readUByte(msdata); //下标
		times = proto_util.readUInt(msdata); //倍数
		diam = proto_util.readUInt(msdata); //钻石
	}
}

public class JobDuelStartFightMsg_102_11 : BaseProto{
	public uint time;                        // 时间
	public static new int getCode(){
		return 26123;
	}
	public new void read(MemoryStream msdata){
		time = proto_util.readUInt(msdata); //时间
	}
}

/// <summary>
/// Values 3 and 4 do not appear in the listed states. read stores whatever byte arrives and does
/// not check it against the list.
/// </summary>
public class JobDuelStateMsg_102_1 : BaseProto{
	public byte state;                        // 0:未开始 1:准备中 2:派对中 5:回合赛 6:全区晋级赛
	/// <summary>
	/// countdown is a uint here but a byte in JobDuelMyVsMsg_102_15. It can reach 4294967295 here
	/// against 255 there, so the two values cannot share a byte-sized field.
	/// </summary>
	public uint countdown;                        // 倒计时
	public static new int getCode(){
		return 26113;
	}
	public new void read(MemoryStream msdata){
		state = proto_util.readUByte(msdata); //0:未开始 1:准备中 2:派对中 5:回合赛 6:全区晋级赛
		countdown = proto_util.readUInt(msdata); //倒计时
	}
}

/// <summary>
/// Has the same two-byte layout as JobDuelVsSingleResultMsg_102_19; only getCode tells them apart.
/// The handler picked by code decides which meaning a given type/result pair has.
/// </summary>
public class JobDuelVsBattleResultMsg_102_17 : BaseProto{
	public byte type;                        // 类型 2:VS回合赛 3:全区
	public byte result;                        // 战斗结果 0:输 1:赢
	public static new int getCode(){
		return 26129;
	}
	public new void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata); //类型 2:VS回合赛 3:全区
		result = proto_util.readUByte(msdata); //战斗结果 0:输 1:赢
	}
}

/// <summary>
/// Both scores are single bytes, so each ranges from 0 to 255.
/// </summary>
public class JobDuelVsBattleScoreMsg_102_20 : BaseProto{
	public byte type;                        // 类型 2:VS回合赛 3:全区
	public byte self;                        // 本周你的比分
	public byte other;                        // 对方比分
	public static new int getCode(){
		return 26132;
	}
	public new void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata); //类型 2:VS回合赛 3:全区
		self = proto_util.readUByte(msdata); //本周你的比分
		other = proto_util.readUByte(msdata); //对方比分
	}
}

public class JobDuelVsSingleResultMsg_102_19 : BaseProto{
	public byte type;                        // 类型 2:VS回合赛 3:全区
	public byte result;                        // 战斗结果 0:输 1:赢
	public static new int getCode(){
		return 26131;
	}
	public new void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata); //类型 2:VS回合赛 3:全区
		result = proto_util.readUByte(msdata); //战斗结果 0:输 1:赢
	}
}

/// <summary>
/// job and section are read before the list, matching the header order of
/// JobDuelQualifyRankMsg_102_3 but without page fields. The whole table therefore arrives in one
/// message.
/// </summary>
public class JobDuelVsTableMsg_102_12 : BaseProto{
	public byte job;                        // 职业
	public byte section;                        // 分段
	public List<PCustomDataType.PJobDuelVs> list;                        // 对阵图
	
	public JobDuelVsTableMsg_102_12(){
		list = new List<PCustomDataType.PJobDuelVs>();
	}
	public static new int getCode(){
		return 26124;
	}
	public new void read(MemoryStream msdata){
		job = proto_util.readUByte(msdata); //职业
		section = proto_util.readUByte(msdata); //分段
		PCustomDataType.PJobDuelVs.readLoop(msdata, list); //对阵图
	}
}

/// <summary>
/// Reads the same PRobot list as JobDuelPkTypeMsg_102_9 but runs no checksum check, so the list is
/// read unconditionally.
/// </summary>
public class GuildRiftEnemyMsg_103_6 : BaseProto{
	public List<PCustomDataType.PRobot> list;                        // 机器人基础数据
	
	public GuildRiftEnemyMsg_103_6(){
		list = new List<PCustomDataType.PRobot>();
	}
	public static new int getCode(){
		return 26374;
	}
	public new void read(MemoryStream msdata){
		PCustomDataType.PRobot.readLoop(msdata, list); //机器人基础数据
	}
}

/// <summary>
/// Three single bytes come before two uints. A count of the form num out of max can therefore only
/// run up to 255.
/// </summary>
public class GuildRiftInfoMsg_103_2 : BaseProto{
	public byte num;                        // 当前回合
	public byte max;                        // 最大次数
	public byte pos;                        // 位置点
	public uint score;                        // 个人积分
	public uint guildScore;                        // 军团积分
	public static new int getCode(){
		return 26370;
	}
	public new void read(MemoryStream msdata){
		num = proto_util.readUByte(msdata); //当前回合
		max = proto_util.readUByte(msdata); //最大次数
		pos = proto_util.readUByte(msdata); //位置点
		score = proto_util.readUInt(msdata); //个人积分
		guildScore = proto_util.readUInt(msdata); //军团积分
	}
}

/// <summary>
/// The guild and self ranking messages share the PGuildRiftRank element type and the same read.
/// Only getCode separates them, so the element type alone does not say which ranking a list holds.
/// </summary>
public class GuildRiftRankGuildMsg_103_4 : BaseProto{
	public List<PCustomDataType.PGuildRiftRank> list;                        // 军团排行
	
	public GuildRiftRankGuildMsg_103_4(){
		list = new List<PCustomDataType.PGuildRiftRank>();
	}
	public static new int getCode(){
		return 26372;
	}
	public new void read(MemoryStream msdata){
		PCustomDataType.PGuildRiftRank.readLoop(msdata, list); //军团排行
	}
}

public class GuildRiftRankSelfMsg_103_3 : BaseProto{
	public List<PCustomDataType.PGuildRiftRank> list;                        // 个人排行
	
	public GuildRiftRankSelfMsg_103_3(){
		list = new List<PCustomDataType.PGuildRiftRank>();
	}
	public static new int getCode(){
		return 26371;
	}
	public new void read(MemoryStream msdata){
		PCustomDataType.PGuildRiftRank.readLoop(msdata, list); //个人排行
	}
}

/// <summary>
/// The three scalars num, max and score are read before the reward list. Each reward entry is a
/// PKeyValue pair decoded by its own readLoop.
/// </summary>
public class GuildRiftResultMsg_103_7 : BaseProto{
	public byte num;                        // 当前层
	public byte max;                        // 最大数
	public uint score;                        // 分数
	public List<PCustomDataType.PKeyValue> reward;                        // 奖励
	
	public GuildRiftResultMsg_103_7(){
		reward = new List<PCustomDataType.PKeyValue>();
	}
	public static new int getCode(){
		return 26375;
	}
	public new void read(MemoryStream msdata){
		num = proto_util.readUByte(msdata); //当前层
		max = proto_util.readUByte(msdata); //最大数
		score = proto_util.readUInt(msdata); //分数
		PCustomDataType.PKeyValue.readLoop(msdata, reward); //奖励
	}
}

public class GuildRiftScoreUpdateMsg_103_5 : BaseProto{
	public uint score;                        // 积分（临时）
	public static new int getCode(){
		return 26373;
	}
	public new void read(MemoryStream msdata){
		score = proto_util.readUInt(msdata); //积分（临时）
	}
}

/// <summary>
/// A ushort of seconds caps the time at 65535 s, about 18.2 hours (65535 / 3600).
/// </summary>
public class GuildRiftStateMsg_103_1 : BaseProto{
	public ushort time;                        // 活动时间 s
	public static new int getCode(){
		return 26369;
	}
	public new void read(MemoryStream msdata){
		time = proto_util.readUShort(msdata); //活动时间 s
	}
}

/// <summary>
/// Shares its layout with MagicLoopUpgradeMsg_106_2: two ushorts, then a PMagicPoint list. A
/// handler can apply updatePointList the same way for both.
/// </summary>
public class MagicLoopAwakeMsg_106_4 : BaseProto{
	public ushort code;                        // 阵法id
	public ushort id;                        // 阵眼id
	public List<PCustomDataType.PMagicPoint> updatePointList;                        // 阵位列表
	
	public MagicLoopAwakeMsg_106_4(){
		updatePointList = new List<PCustomDataType.PMagicPoint>();
	}
	public static new int getCode(){
		return 27140;
	}
	public new void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata); //阵法id
		id = proto_util.readUShort(msdata); //阵眼id
		PCustomDataType.PMagicPoint.readLoop(msdata, updatePointList); //阵位列表
	}
}

public class MagicLoopInfoMsg_106_1 : BaseProto{
	public List<PCustomDataType.PMagicLoop> list;                        // 阵法列表
	
	public MagicLoopInfoMsg_106_1(){
		list = new List<PCustomDataType.PMagicLoop>();
	}
	public static new int getCode(){
		return 27137;
	}
	public new void read(MemoryStream msdata){
		PCustomDataType.PMagicLoop.readLoop(msdata, list); //阵法列表
	}
}

/// <summary>
/// Carries only the two ushort ids that the awake and upgrade messages also start with, and no
/// point list.
/// </summary>
public class MagicLoopUnlockMsg_106_3 : BaseProto{
	public ushort code;                        // 阵法id
	public ushort id;                        // 阵眼id
	public static new int getCode(){
		return 27139;
	}
	public new void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata); //阵法id
		id = proto_util.readUShort(msdata); //阵眼id
	}
}

public class MagicLoopUpgradeMsg_106_2 : BaseProto{
	public ushort code;                        // 阵法id
	public ushort id;                        // 阵眼id
	public List<PCustomDataType.PMagicPoint> updatePointList;                        // 阵位列表
	
	public MagicLoopUpgradeMsg_106_2(){
		updatePointList = new List<PCustomDataType.PMagicPoint>();
	}
	public static new int getCode(){
		return 27138;
	}
	public new void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata); //阵法id
		id = proto_util.readUShort(msdata); //阵眼Id
		PCustomDataType.PMagicPoint.readLoop(msdata, updatePointList); //阵位列表
	}
}

/// <summary>
/// The whole message is one PKeyValue list with nothing before it.
/// </summary>
public class GemProduceCampScoreMsg_107_7 : BaseProto{
	public List<PCustomDataType.PKeyValue> list;                        // 阵营、积分
	
	public GemProduceCampScoreMsg_107_7(){
		list = new List<PCustomDataType.PKeyValue>();
	}
	public static new int getCode(){
		return 27399;
	}
	public new void read(MemoryStream msdata){
		PCustomDataType.PKeyValue.readLoop(msdata, list); //阵营、积分
	}
}

/// <summary>
/// Holds a single ushort, which limits the code to 0 to 65535.
/// </summary>
public class GemProduceFinishMsg_107_8 : BaseProto{
	public ushort code;                        // 活动code
	public static new int getCode(){
		return 27400;
	}
	public new void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata); //活动code
	}
}

/// <summary>
/// Holds four scalars followed by three byte lists. Each list entry is one byte, so every stored
/// level or reward index is at most 255.
/// </summary>
public class GemProduceGemInfoMsg_107_2 : BaseProto{
	public uint score;                        // 积分
	public byte gemLvl;                        // 当前击杀宝石等级
	public byte times;                        // 挑战次数
	public bool isOver;                        // 是否已领取通关奖励
	public List<byte> gemList;                        // 已击杀宝石等级列表
	public List<byte> scoreReward;                        // 已领取的积分奖励
	public List<byte> gemReward;                        // 已领取的宝石奖励
	
	public GemProduceGemInfoMsg_107_2(){
		gemList = new List<byte>();
		scoreReward = new List<byte>();
		gemReward = new List<byte>();
	}
	public static new int getCode(){
		return 27394;
	}
	/// <summary>
	/// The three readLoopUByte calls run in the fixed order gemList, scoreReward, gemReward.
	/// Swapping two of them puts each list's bytes into the other field without any error.
	/// </summary>
	public new void read(MemoryStream msdata){
		score = proto_util.readUInt(msdata); //积分
		gemLvl = proto_util.readUByte(msdata); //当前击杀宝石等级
		times = proto_util.readUByte(msdata); //挑战次数
		isOver = proto_util.readBool(msdata); //是否已领取通关奖励
		proto_util.readLoopUByte(msdata, gemList); //已击杀宝石等级列表
		proto_util.readLoopUByte(msdata, scoreReward); //已领取的积分奖励
		proto_util.readLoopUByte(msdata, gemReward); //已领取的宝石奖励
	}
}
}
