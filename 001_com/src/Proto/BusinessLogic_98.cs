/*
 * Decodes login and chat messages from the server into typed objects. Each class derives from
 * BaseProto and reports its identity through a static getCode. Each code equals the first number
 * in the class suffix times 256 plus the second, so LoginHeartMsg_1_0 gives 256 and
 * ChatAddExpMsg_10_24 gives 10*256+24 = 2584. Each read starts at the stream's current position
 * and fills the public fields through proto_util, in the order the fields are laid out in the
 * data. Each read consumes only its own fields.
 */
using System;
using System.IO;
using System.Collections.Generic;


//===================================
//ServerText
//===================================

namespace Proto
{
	//登陆服务
	//客户端->服务端:
	//type {
	//	1: LoginClientInfoMsg 客户端信息
	//	6: LoginEvolutionMsg 版本号
	//	2: LoginCmAccountMsg CM账号
	//	3: LoginFatigueMsg 防沉迷
	//	4: LoginResourceCheck 资源完整性检查
	//	5: LoginSdkAccountMsg Sdk账号
	//	7: LoginVersion 发布版本号
	//	9: LoginClientPageNoMsg 客户端初始页面
	//	10: LoginWelcomeFinish, 欢迎界面登录
	//	11: LoginCloseWelcome, 关闭欢迎界面
	//	12: LoginClientCloseNo, 自己关闭的界面
	//	13: LoginConnectSuccess, 客户端与服务器连接完成 
	//	}
	//	
	//服务端->客户端:
	//	type {
	//		0: LoginHeartMsg 心跳
	//		1: LoginLoginMsg 登录
	//		2: LoginSelectRoleMsg 角色列表
	//		3: LoginCreateRoleMsg 创建角色
	//		4: LoginRejectMsg 拒绝服务
	//		5: LoginStopMsg 停止服务
	//		6: LoginEvolutionCheckMsg 请求更新
	//		7: LoginStepMsg 进入下一步
	//		8: LoginCmAlarmMsg 不在防沉迷范围
	//		9: LoginKeyIndexMsg 秘钥交换
	//		10: LoginFinishMsg 登录结束
	//		11: LoginTimeZoneMsg 实名制时间
	//		20: LoginQueueLenMsg 排队通知
	//		21: LoginQueueOkMsg 排队结束
	//		22: LoginOtherLogin 被顶下线
	//		23: LoginSdkAccessToken AccessToken 
	//		30: LoginConfigMsg 登录界面配置
	//	}
	
	public class LoginClientInfoMsg_1_6:BaseProto
	{	//客户端信息

        public UInt16 code;
        
		/// <summary>
		/// The static new modifier hides a static member of BaseProto, and static calls bind by
		/// compile-time type, so a call made through BaseProto does not reach this value.
		/// </summary>
		public static new int getCode()
		{
			// 262 = 1*256 + 6, matching the _1_6 suffix as every other class here does.
			return 262;
			
		} 
		
		public LoginClientInfoMsg_1_6()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // The body is one unsigned 16-bit value, and nothing after it is consumed.
            this.code = proto_util.readUShort(msdata);
        }	
	}
	public class LoginCmAlarmMsg_1_8:BaseProto
	{	//不在防沉迷范围

        public byte code;
        
		public static new int getCode()
		{
			return 264;
			
		} 
		
		public LoginCmAlarmMsg_1_8()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // This code is a single unsigned byte, unlike the 16-bit codes of the client info and
            // create-role messages, so the widths must not be swapped.
            this.code = proto_util.readUByte(msdata);
        }	
	}
	public class LoginConfigMsg_1_30:BaseProto
	{	//登录界面配置

        /// <summary>
        /// The lists are created at declaration because the readLoop helpers take them as targets
        /// to fill instead of returning new lists.
        /// </summary>
        public List<PCustomDataType.PKeyString> item = new List<PCustomDataType.PKeyString>(); 
        public List<PCustomDataType.PDisplayClose> displayClose = new List<PCustomDataType.PDisplayClose>(); 
        public List<UInt16> closeFunctions = new List<UInt16>(); 
        
		public static new int getCode()
		{
			return 286;
			
		} 
		
		public LoginConfigMsg_1_30()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
			// Three list sections follow each other with no separator, so the order item,
			// displayClose, closeFunctions must match the sender, or every later section
			// misparses.
			PCustomDataType.PKeyString.readLoop(msdata, this.item);
			PCustomDataType.PDisplayClose.readLoop(msdata, this.displayClose);
			proto_util.readLoopUShort(msdata, this.closeFunctions);
        }	
	}
	public class LoginCreateRoleMsg_1_3:BaseProto
	{	//创建角色

        public UInt16 code;
        public UInt64 id;
        
		public static new int getCode()
		{
			// 259 = 1*256 + 3.
			return 259;
			
		} 
		
		public LoginCreateRoleMsg_1_3()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // The code comes before the 64-bit id, and swapping the two reads would shift every
            // byte after them.
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readULong(msdata);
        }	
	}
	public class LoginHeartMsg_1_0:BaseProto
	{	//心跳

        public UInt32 serverTime;
        
		public static new int getCode()
		{
			return 256;
			
		} 
		
		public LoginHeartMsg_1_0()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // The whole body is one unsigned 32-bit value.
            this.serverTime = proto_util.readUInt(msdata);
        }	
	}
	public class LoginKeyIndexMsg_1_9:BaseProto
	{	//秘钥交换

        public bool needQueue;
        
		public static new int getCode()
		{
			return 265;
			
		} 
		
		public LoginKeyIndexMsg_1_9()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // A single bool is the whole body.
            this.needQueue = proto_util.readBool(msdata);
        }	
	}
	public class LoginLoginMsg_1_1:BaseProto
	{	//登录

        public UInt16 code;
        public bool needRegCode;
        public bool paymentOpened;
        public bool heartCheck;
        public UInt32 serverId;
        public string accname;
        public List<string> channelInfo = new List<string>(); 
        public UInt32 qqZoneid;
        public List<PCustomDataType.PLoginInfo> loginInfo = new List<PCustomDataType.PLoginInfo>(); 
        
		public static new int getCode()
		{
			return 257;
			
		} 
		
		public LoginLoginMsg_1_1()
		{
			 // accname starts empty rather than null, so an instance that was never read still
			 // holds a usable string.
			 this.accname = string.Empty;
			
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // Nine fields are read in declaration order: a 16-bit code, three bools, a 32-bit
            // server id, a string, a string list, a 32-bit zone id and a PLoginInfo list. Each
            // read starts where the previous one stopped, so the sequence must stay aligned with
            // the sender.
            this.code = proto_util.readUShort(msdata);
            this.needRegCode = proto_util.readBool(msdata);
            this.paymentOpened = proto_util.readBool(msdata);
            this.heartCheck = proto_util.readBool(msdata);
            this.serverId = proto_util.readUInt(msdata);
            this.accname = proto_util.readString(msdata);
			// channelInfo is filled in place between two fixed-width reads, so the length of its
			// data decides where qqZoneid begins.
			proto_util.readLoopString(msdata, this.channelInfo);
            this.qqZoneid = proto_util.readUInt(msdata);
			PCustomDataType.PLoginInfo.readLoop(msdata, this.loginInfo);
        }	
	}
	public class LoginQueueLenMsg_1_20:BaseProto
	{	//排队通知

        public UInt16 n;
        public UInt16 max;
        public UInt16 pos;
        public UInt16 time;
        
		public static new int getCode()
		{
			// 276 = 1*256 + 20.
			return 276;
			
		} 
		
		public LoginQueueLenMsg_1_20()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // Four unsigned 16-bit values are read in the order n, max, pos, time.
            this.n = proto_util.readUShort(msdata);
            this.max = proto_util.readUShort(msdata);
            this.pos = proto_util.readUShort(msdata);
            this.time = proto_util.readUShort(msdata);
        }	
	}
	public class LoginQueueOkMsg_1_21:BaseProto
	{	//排队结束

        
		public static new int getCode()
		{
			return 277;
			
		} 
		
		public LoginQueueOkMsg_1_21()
		{
		}
			
		/// <summary>
		/// The body is empty and read consumes nothing, so this message carries information only
		/// through its code, 277 = 1*256 + 21.
		/// </summary>
		public override void read(System.IO.MemoryStream msdata)
        {
        }	
	}
	public class LoginRejectMsg_1_4:BaseProto
	{	//拒绝服务

        public byte code;
        
		public static new int getCode()
		{
			return 260;
			
		} 
		
		public LoginRejectMsg_1_4()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUByte(msdata);
        }	
	}
	public class LoginSelectRoleMsg_1_2:BaseProto
	{	//角色列表

        public UInt16 code;
        public string version;
        public UInt32 time;
        public UInt32 cryptoInfo;
        public List<PCustomDataType.PRole> role = new List<PCustomDataType.PRole>(); 
        
		public static new int getCode()
		{
			return 258;
			
		} 
		
		public LoginSelectRoleMsg_1_2()
		{
			 // version starts empty rather than null until read replaces it.
			 this.version = string.Empty;
			
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // A variable-length string sits between the code and the two 32-bit values, so its
            // length decides where time and cryptoInfo are read. The role list comes last.
            this.code = proto_util.readUShort(msdata);
            this.version = proto_util.readString(msdata);
            this.time = proto_util.readUInt(msdata);
            this.cryptoInfo = proto_util.readUInt(msdata);
			PCustomDataType.PRole.readLoop(msdata, this.role);
        }	
	}
	public class LoginStepMsg_1_7:BaseProto
	{	//进入下一步

        
		public static new int getCode()
		{
			return 263;
			
		} 
		
		public LoginStepMsg_1_7()
		{
		}
			
		/// <summary>
		/// Like LoginQueueOkMsg_1_21, this message has no body; read leaves the stream untouched.
		/// </summary>
		public override void read(System.IO.MemoryStream msdata)
        {
        }	
	}
	public class LoginStopMsg_1_5:BaseProto
	{	//停止服务

        public UInt32 time;
        
		public static new int getCode()
		{
			return 261;
			
		} 
		
		public LoginStopMsg_1_5()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // The whole body is one unsigned 32-bit value.
            this.time = proto_util.readUInt(msdata);
        }	
	}
	public class LoginTimeZoneMsg_1_11:BaseProto
	{	//实名制时间

        public byte zone;
        
		public static new int getCode()
		{
			return 267;
			
		} 
		
		public LoginTimeZoneMsg_1_11()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // A single unsigned byte is the whole body.
            this.zone = proto_util.readUByte(msdata);
        }	
	}
	//聊天服务
	//客户端->服务端:
	//type {
	//	9: ChatClientCommitErrorMsg 客户端通知报错
	//	10: ChatClientBuriedPoint 客户端通知埋点
	//	11: ChatReconnectHead 重连的Head
	//	12: ChatReconnectLast 重连的Last
	//	13: ChatlastMsg 更新最晚消息
	//	}
	//
	//服务端->客户端:
	//	type {
	//		20: ChatNewMsg 新消息
	//		22: ChatLogoutMsg 下线
	//		24: ChatAddExpMsg 增加了多少经验
	//		27: ChatMsgGMNotice GM公告消息
	//		28: ChatMsgSystemNotice 系统公告消息
	//		29: ChatMsgGongGao 功能公告消息
	//		30: ChatMsgActivityNotice 活动公告通知
	//		31: ChatMsgCampNotice 阵营公告
	//		32: ChatMsgOfficeNotice 官衔通知
	//		33: ChatMsgAchieveNotice 成就公告
	//		34: ChatMsgLoginHorn 喇叭消息
	//		35: ChatBlockListMsg 黑名单列表
	//		36: ChatBlockMsg 添加黑名单
	//		37: ChatBlockCancelMsg 降低黑名单
	//		40: ChatCustomErrorMsg 错误信息提示
	//		}
	//		
	public class ChatAddExpMsg_10_24:BaseProto
	{	//增加了多少经验

        public UInt32 n;
        
		public static new int getCode()
		{
			// 2584 = 10*256 + 24; the chat classes use 10 as the first factor where the login
			// classes use 1.
			return 2584;
			
		} 
		
		public ChatAddExpMsg_10_24()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            this.n = proto_util.readUInt(msdata);
        }	
	}
	public class ChatBlockCancelMsg_10_37:BaseProto
	{	//降低黑名单

        public UInt16 code;
        public UInt64 roleId;
        
		public static new int getCode()
		{
			return 2597;
			
		} 
		
		public ChatBlockCancelMsg_10_37()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // The layout matches ChatBlockMsg_10_36, a 16-bit code then a 64-bit role id, so only
            // getCode tells the two apart (2597 versus 2596).
            this.code = proto_util.readUShort(msdata);
            this.roleId = proto_util.readULong(msdata);
        }	
	}
	public class ChatBlockListMsg_10_35:BaseProto
	{	//黑名单列表

        public List<PCustomDataType.PUint64String> list = new List<PCustomDataType.PUint64String>(); 
        
		public static new int getCode()
		{
			return 2595;
			
		} 
		
		public ChatBlockListMsg_10_35()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
			// The whole body is one list of PUint64String entries, added to the list created at
			// declaration.
			PCustomDataType.PUint64String.readLoop(msdata, this.list);
        }	
	}
	public class ChatBlockMsg_10_36:BaseProto
	{	//添加黑名单

        public UInt16 code;
        public UInt64 roleId;
        
		public static new int getCode()
		{
			return 2596;
			
		} 
		
		public ChatBlockMsg_10_36()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.roleId = proto_util.readULong(msdata);
        }	
	}
	public class ChatClientCommitErrorMsg_10_9:BaseProto
	{	//客户端通知报错

        public UInt16 code;
        
		public static new int getCode()
		{
			// 2569 = 10*256 + 9.
			return 2569;
			
		} 
		
		public ChatClientCommitErrorMsg_10_9()
		{
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }	
	}
	public class ChatCustomErrorMsg_10_40:BaseProto
	{	//错误信息提示

        public string text;
        
		public static new int getCode()
		{
			return 2600;
			
		} 
		
		public ChatCustomErrorMsg_10_40()
		{
			 // text starts empty rather than null until read replaces it.
			 this.text = string.Empty;
			
		}
			
		public override void read(System.IO.MemoryStream msdata)
        {
            // One string is the whole body.
            this.text = proto_util.readString(msdata);
        }	
	}
}
