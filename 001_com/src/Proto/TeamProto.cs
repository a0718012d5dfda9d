/*
 * Decodes server-to-client team messages: replies to team actions and pushed updates about
 * applications, follow state and members. Each class exposes a static getCode number and a read
 * method that pulls its fields from a MemoryStream in a fixed order through proto_util. Nested
 * records such as PTeam and PTeamApply decode themselves, and readLoop helpers fill list fields.
 * The owning constructors therefore create those objects and lists before read can use them.
 */
namespace Proto {
	using System.IO;
	using System.Net.Sockets;
	using System.Collections.Generic;
	using PCustomDataType;
	
	//////////////////////////////以下是S2C的消息数据结构定义//////////////////////////
	
	// 50-5 同意邀请申请队伍回复
	public class TeamAgreeInviteMsg_50_5:BaseProto {
		public ushort code; 
	
		public TeamAgreeInviteMsg_50_5() {
		}
		
		/// <summary>
		/// 12805 equals 50*256+5, which matches the 50-5 label. Every getCode in this file is the
		/// first label number times 256 plus the second.
		/// </summary>
		public static int getCode() {
			return 12805;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 50-7 批准入队申请回复
	public class TeamAnswerApplyMsg_50_7:BaseProto {
		public ushort code; 
		public ulong roleId; // 角色ID
	
		public TeamAnswerApplyMsg_50_7() {
		}
		
		public static int getCode() {
			return 12807;
		}
		
		/// <summary>
		/// The code comes before roleId on the wire. Reading them in the other order would shift
		/// both values.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
		}
	}
	
	// 50-9 申请列表刷新推送
	public class TeamApplyListMsg_50_9:BaseProto {
		public ushort code; 
		public List<PTeamApply> list; // 申请列表
	
		/// <summary>
		/// The list is created up front because PTeamApply.readLoop is given this list to fill
		/// rather than returning one.
		/// </summary>
		public TeamApplyListMsg_50_9() {
			this.list = new List<PTeamApply>();
		}
		
		public static int getCode() {
			return 12809;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
			PTeamApply.readLoop(msdata, this.list);
		}
	}
	
	// 50-6 申请加入队伍回复
	public class TeamApplyMsg_50_6:BaseProto {
		public uint teamId; 
		public ushort code; 
	
		public TeamApplyMsg_50_6() {
		}
		
		public static int getCode() {
			return 12806;
		}
		
		/// <summary>
		/// Unlike most replies here, teamId precedes the result code. This read order must be kept
		/// even though the usual layout puts the code first.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.teamId = proto_util.readUInt(msdata);
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 50-12 设置直接入队回复
	public class TeamAutoJoinMsg_50_12:BaseProto {
		public ushort code; 
		public bool autoJoin; // 自动批准  true:无需审批直接进队  false:关闭直接入队
	
		public TeamAutoJoinMsg_50_12() {
		}
		
		public static int getCode() {
			return 12812;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
			this.autoJoin = proto_util.readBool(msdata);
		}
	}
	
	// 50-14 推送可邀请队伍回复
	public class TeamAvailInviteOtherMsg_50_14:BaseProto {
		public byte type; // 0:原始推送 1:刷新推送 2:邀请单人未升级则推送
		public List<PTeamApply> list; // 玩家列表
	
		public TeamAvailInviteOtherMsg_50_14() {
			this.list = new List<PTeamApply>();
		}
		
		public static int getCode() {
			return 12814;
		}
		
		/// <summary>
		/// The type byte comes first and marks which kind of push this is. The player list is read
		/// after it for every type, since read does not branch on the value.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.type = proto_util.readUByte(msdata);
			PTeamApply.readLoop(msdata, this.list);
		}
	}
	
	// 50-13 推送能一键邀请好友下面所有人回复
	public class TeamAvailInviteRelaMsg_50_13:BaseProto {
		public List<ulong> idList;
	
		public TeamAvailInviteRelaMsg_50_13() {
			this.idList = new List<ulong>();
		}
		
		public static int getCode() {
			return 12813;
		}
		
		/// <summary>
		/// No result code precedes the IDs, so proto_util.readLoopULong starts at the first byte of
		/// the message body.
		/// </summary>
		public void read(MemoryStream msdata) {
			proto_util.readLoopULong(msdata, this.idList);
		}
	}
	
	// 50-24 召唤跟随
	public class TeamCallFollowMsg_50_24:BaseProto {
		public ushort code; 
		public List<string> nameList; // 未跟随的队员
	
		public TeamCallFollowMsg_50_24() {
			this.nameList = new List<string>();
		}
		
		public static int getCode() {
			return 12824;
		}
		
		/// <summary>
		/// The name list is filled by proto_util.readLoopString only after the code has been read.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
			proto_util.readLoopString(msdata, this.nameList);
		}
	}
	
	// 50-25 解除召唤跟随
	public class TeamCallOffFollowMsg_50_25:BaseProto {
		public ushort code; 
	
		public TeamCallOffFollowMsg_50_25() {
		}
		
		public static int getCode() {
			return 12825;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 50-11 更改队伍地图回复
	public class TeamChangeMapMsg_50_11:BaseProto {
		public ushort code; 
		public uint mapId; // 更改地图，  为0时表示随机
		public ushort minLvl; // 血战地图时需要下发队伍等级范围
		public ushort maxLvl; // 血战地图时需要下发队伍等级范围
	
		public TeamChangeMapMsg_50_11() {
		}
		
		public static int getCode() {
			return 12811;
		}
		
		/// <summary>
		/// minLvl and maxLvl are read on every message, not only for the map kind named in their
		/// field notes. The stream must carry both whenever this reply is sent.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
			this.mapId = proto_util.readUInt(msdata);
			this.minLvl = proto_util.readUShort(msdata);
			this.maxLvl = proto_util.readUShort(msdata);
		}
	}
	
	// 50-8 清理申请列表回复
	public class TeamClearApplyMsg_50_8:BaseProto {
		public ushort code; 
	
		public TeamClearApplyMsg_50_8() {
		}
		
		public static int getCode() {
			return 12808;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 50-1 创建队伍回复
	public class TeamCreateMsg_50_1:BaseProto {
		public uint mapId; // 队伍地图
		public ushort code; 
	
		public TeamCreateMsg_50_1() {
		}
		
		public static int getCode() {
			return 12801;
		}
		
		/// <summary>
		/// mapId leads and the code follows, the reverse of the code-first layout used by most
		/// replies in this file.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.mapId = proto_util.readUInt(msdata);
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 50-27 走开不带队员回复
	public class TeamExitFollowMsg_50_27:BaseProto {
		public ushort code; 
	
		public TeamExitFollowMsg_50_27() {
		}
		
		public static int getCode() {
			return 12827;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 50-17 队伍经验加成推送
	public class TeamExpAddRateMsg_50_17:BaseProto {
		public uint value; // 加成百分比
	
		public TeamExpAddRateMsg_50_17() {
		}
		
		public static int getCode() {
			return 12817;
		}
		
		public void read(MemoryStream msdata) {
			this.value = proto_util.readUInt(msdata);
		}
	}
	
	// 50-26 带着队员走回复
	public class TeamFollowLeaderMsg_50_26:BaseProto {
		public ushort code; 
	
		public TeamFollowLeaderMsg_50_26() {
		}
		
		public static int getCode() {
			return 12826;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 50-28 跟随队员坐标回复
	public class TeamFollowPosMsg_50_28:BaseProto {
		public uint mapId; // 队员地图ID
		public ushort x; // 队员位置x
		public ushort y; // 队员位置y
	
		public TeamFollowPosMsg_50_28() {
		}
		
		public static int getCode() {
			return 12828;
		}
		
		/// <summary>
		/// The map ID, x and y are all read unconditionally in that order, so a member position
		/// always arrives as a full triple.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.mapId = proto_util.readUInt(msdata);
			this.x = proto_util.readUShort(msdata);
			this.y = proto_util.readUShort(msdata);
		}
	}
	
	// 50-23 队伍跟随状态推送
	public class TeamFollowStateMsg_50_23:BaseProto {
		public byte actor; // 1:队长 2:队员
		public byte state; // 0:不在召唤跟随状态中 1:召唤状态中 2:跟随状态中
	
		public TeamFollowStateMsg_50_23() {
		}
		
		public static int getCode() {
			return 12823;
		}
		
		/// <summary>
		/// Both bytes are stored raw. The meanings listed for actor and state are not checked here,
		/// so an out-of-range byte is kept as is.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.actor = proto_util.readUByte(msdata);
			this.state = proto_util.readUByte(msdata);
		}
	}
	
	// 50-2 队伍信息推送
	public class TeamInfoMsg_50_2:BaseProto {
		public PTeam info; // 队伍信息
	
		/// <summary>
		/// read calls info.read on this instance instead of assigning a new PTeam. info must
		/// therefore exist before read runs, and a null here would throw.
		/// </summary>
		public TeamInfoMsg_50_2() {
			this.info = new PTeam();
		}
		
		public static int getCode() {
			return 12802;
		}
		
		public void read(MemoryStream msdata) {
			this.info.read(msdata);
		}
	}
	
	// 50-4 队伍被申请推送
	public class TeamInviteMsg_50_4:BaseProto {
		public ushort code; 
		public byte channel; // 申请渠道
		public uint mapId; // 地图ID
		public uint teamId; // 队伍ID
		public ulong roleId; // 角色ID
		public string name; // 角色名字
		public byte sex; // 性别
		public byte job; // 职业
		public ushort lvl; // 等级
		public byte vip; // VIP等级
		public ulong fight; // 战力
		public string customIcon; // 自定义头像
		public byte chatBeautify; // 美化值
		public ushort photoFrame; // 边框
		public ushort chatBubble; // 聊天气泡
	
		/// <summary>
		/// Both strings start empty so that name and customIcon are not null before read replaces
		/// them.
		/// </summary>
		public TeamInviteMsg_50_4() {
			this.name = string.Empty;
			this.customIcon = string.Empty;
		}
		
		public static int getCode() {
			return 12804;
		}
		
		/// <summary>
		/// Fifteen fields arrive in a fixed order. First come the code, channel, map ID, team ID
		/// and role ID, then the name, sex, job, level, vip and fight values, then customIcon and
		/// three cosmetic values. The two strings sit between numeric fields, so one wrong read
		/// would corrupt every field after it.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
			this.channel = proto_util.readUByte(msdata);
			this.mapId = proto_util.readUInt(msdata);
			this.teamId = proto_util.readUInt(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.name = proto_util.readString(msdata);
			this.sex = proto_util.readUByte(msdata);
			this.job = proto_util.readUByte(msdata);
			this.lvl = proto_util.readUShort(msdata);
			this.vip = proto_util.readUByte(msdata);
			this.fight = proto_util.readULong(msdata);
			this.customIcon = proto_util.readString(msdata);
			this.chatBeautify = proto_util.readUByte(msdata);
			this.photoFrame = proto_util.readUShort(msdata);
			this.chatBubble = proto_util.readUShort(msdata);
		}
	}
	
	// 50-10 剔除队员回复
	public class TeamKickOtherMsg_50_10:BaseProto {
		public ulong roleId; // 队员ID
		public ushort code; 
	
		public TeamKickOtherMsg_50_10() {
		}
		
		public static int getCode() {
			return 12810;
		}
		
		/// <summary>
		/// roleId precedes the code here, so the pair is read in the reverse of the usual order.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.roleId = proto_util.readULong(msdata);
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 50-18 队员信息更新推送
	public class TeamMemberUpdateMsg_50_18:BaseProto {
		public byte type; // type 1:会速加成 2:信息
		public ulong roleId; // 角色ID
		public string value; // value 1:加成百分比(step:10)
	
		public TeamMemberUpdateMsg_50_18() {
			this.value = string.Empty;
		}
		
		public static int getCode() {
			return 12818;
		}
		
		/// <summary>
		/// value is kept as the raw string from readString. For type 1 the field note describes a
		/// percentage, which a consumer has to parse out of this text.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.type = proto_util.readUByte(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.value = proto_util.readString(msdata);
		}
	}
	
	// 50-20 收到新申请推送
	public class TeamNewApplyMsg_50_20:BaseProto {
		public PTeamApply newApply; // 入队申请
	
		/// <summary>
		/// The apply record is created here because read calls newApply.read on this instance.
		/// Without it, read would throw on a null reference.
		/// </summary>
		public TeamNewApplyMsg_50_20() {
			this.newApply = new PTeamApply();
		}
		
		public static int getCode() {
			return 12820;
		}
		
		public void read(MemoryStream msdata) {
			this.newApply.read(msdata);
		}
	}
	
	// 50-3 退出队伍推送
	public class TeamQuitMsg_50_3:BaseProto {
		public byte reason; // 退出原因  1:主动退出 2:剔除退出 3:系统切换地图自动退出
	
		public TeamQuitMsg_50_3() {
		}
		
		public static int getCode() {
			return 12803;
		}
		
		/// <summary>
		/// Only the reason byte is read. The codes in the field note are not validated, so any byte
		/// value is stored.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.reason = proto_util.readUByte(msdata);
		}
	}
	
	// 50-22 拒绝邀请跟随推送
	public class TeamRejectInviteMsg_50_22:BaseProto {
		public string name; // 玩家名
	
		/// <summary>
		/// The name starts empty so that it is not null if read has not yet run.
		/// </summary>
		public TeamRejectInviteMsg_50_22() {
			this.name = string.Empty;
		}
		
		public static int getCode() {
			return 12822;
		}
		
		public void read(MemoryStream msdata) {
			this.name = proto_util.readString(msdata);
		}
	}
	
	// 50-19 拒绝别人入队推送
	public class TeamRejectJoinMsg_50_19:BaseProto {
		public string leaderName; // 队长名字
	
		/// <summary>
		/// leaderName starts empty for the same reason, and read then replaces it with the single
		/// string in the message.
		/// </summary>
		public TeamRejectJoinMsg_50_19() {
			this.leaderName = string.Empty;
		}
		
		public static int getCode() {
			return 12819;
		}
		
		public void read(MemoryStream msdata) {
			this.leaderName = proto_util.readString(msdata);
		}
	}
	
}
