using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto{
/// <summary>
/// Reply to a friend-count query: both fields are read in order from the stream, current count
/// first, then the cap.
/// </summary>
public class RelationFriendsCountMsg_7_17: BaseProto{

		//D_CODE CODE = RELATION_FRIENDS_COUNT_CODE	//7.17 int //代码
		public ushort nowCount;	//UInt16 //当前的好友人数
		public ushort maxCount;	//UInt16 //最大的好友上限人数
		
		
		public RelationFriendsCountMsg_7_17(){
		}
		
		public static int getCode(){
			// Message codes pack the module into the high byte and the sub-id into the low byte:
			// 7*256 + 17 = 1809.
			return 1809;//(7<<8)+17;
		}
		
		public void read( MemoryStream msdata){
			
			nowCount = proto_util.readUShort(msdata);	//UInt16 //当前的好友人数
			
			maxCount = proto_util.readUShort(msdata);	//UInt16 //最大的好友上限人数
		}
		
		
	}
/// <summary>
/// Carries a level change for one relation; the role id must be read before the level because
/// fields have no tags.
/// </summary>
public class RelationFriendsLvlMsg_7_12: BaseProto{

		//D_CODE CODE = RELATION_FRIENDS_LVL_CODE	//7.12 int //代码
		public ulong roleId;	//UInt64 //关系人ID
		public ushort lvl;	//UInt16 //等级
		
		
		public RelationFriendsLvlMsg_7_12(){
		}
		
		public static int getCode(){
			return 1804;//(7<<8)+12;
		}
		
		public void read( MemoryStream msdata){
			
			roleId = proto_util.readULong(msdata);	//UInt64 //关系人ID
			
			lvl = proto_util.readUShort(msdata);	//UInt16 //等级
		}
		
		
	}
/// <summary>
/// Full relation list: friends are read before blacks, so swapping the two calls would put each
/// list's entries in the other.
/// </summary>
public class RelationInfoMsg_7_1: BaseProto{

		//D_CODE CODE = RELATION_OPEN_CODE	//7.1 int //代码
		public List<PCustomDataType.PRelationInfo> friends;
		public List<PCustomDataType.PRelationInfo> blacks;
		
		
		public RelationInfoMsg_7_1(){
			friends = new List<PCustomDataType.PRelationInfo>();
			blacks = new List<PCustomDataType.PRelationInfo>();
		}
		
		public static int getCode(){
			return 1793;//(7<<8)+1;
		}
		
		/// <summary>
		/// Each readLoop appends to a list created in the constructor, so calling read twice on one
		/// instance accumulates entries.
		/// </summary>
		public void read( MemoryStream msdata){
			PCustomDataType.PRelationInfo.readLoop(msdata, friends);
			PCustomDataType.PRelationInfo.readLoop(msdata, blacks);
		}
		
		
	}
/// <summary>
/// Reply to a friend request checked against the friend cap; code 1 is success, 0 means the cap was
/// reached.
/// </summary>
public class RelationIsFriendsMaxMsg_7_13: BaseProto{

		//D_CODE CODE = RELATION_IS_FRIENDS_MAX_CODE	//7.13 int //代码
		public ushort code;	//UInt16 //0x01:成功 0x00:失败,因为好友数量已达上限
		public ulong roleId;	//UInt64 //申请加为好友的关系人ID
		
		
		public RelationIsFriendsMaxMsg_7_13(){
		}
		
		public static int getCode(){
			return 1805;//(7<<8)+13;
		}
		
		public void read( MemoryStream msdata){
			
			code = proto_util.readUShort(msdata);	//UInt16 //0x01:成功 0x00:失败,因为好友数量已达上限
			
			roleId = proto_util.readULong(msdata);	//UInt64 //申请加为好友的关系人ID
		}
		
		
	}
/// <summary>
/// Moves a relation between friends and blacklist; code gives the direction, 1 to blacklist and 2
/// back to friends.
/// </summary>
public class RelationMoveMsg_7_7: BaseProto{

		//D_CODE CODE = RELATION_MOVE_CODE	//7.7 int //代码
		public ushort code;	//UInt16 //0x01:将好友移到黑名单 0x02:黑名单移到好友
		public ulong roleId;	//UInt64 //被移动的关系人ID
		
		
		public RelationMoveMsg_7_7(){
		}
		
		public static int getCode(){
			return 1799;//(7<<8)+7;
		}
		
		public void read( MemoryStream msdata){
			
			code = proto_util.readUShort(msdata);	//UInt16 //0x01:将好友移到黑名单 0x02:黑名单移到好友
			
			roleId = proto_util.readULong(msdata);	//UInt64 //被移动的关系人ID
		}
		
		
	}
/// <summary>
/// Nearby players list, read as one counted loop into a list that is never null after construction.
/// </summary>
public class RelationNearMsg_7_18: BaseProto{

		//D_CODE CODE = RELATION_NEAR_CODE	//7.18 int //代码
		public List<PCustomDataType.PRelationNear> near;
		
		
		public RelationNearMsg_7_18(){
			near = new List<PCustomDataType.PRelationNear>();
		}
		
		public static int getCode(){
			return 1810;//(7<<8)+18;
		}
		
		public void read( MemoryStream msdata){
			PCustomDataType.PRelationNear.readLoop(msdata, near);
		}
		
		
	}
/// <summary>
/// Pushed when another player asks to be a friend; applyInfo is allocated up front so read can fill
/// it in place.
/// </summary>
public class RelationPushAcceptMsg_7_3: BaseProto{

		//D_CODE CODE = RELATION_PUSH_ACCEPT_CODE	//7.3 int //代码
		public PCustomDataType.PRelationApply applyInfo;
		
		
		public RelationPushAcceptMsg_7_3(){
			applyInfo = new PCustomDataType.PRelationApply();
		}
		
		public static int getCode(){
			return 1795;//(7<<8)+3;
		}
		
		public void read( MemoryStream msdata){
			applyInfo.read(msdata);
		}
		
		
	}
/// <summary>
/// Answer to a friend request: the one-byte answer precedes the relation record, 1 for accept, 2
/// for reject.
/// </summary>
public class RelationPushAnswerMsg_7_5: BaseProto{

		//D_CODE CODE = RELATION_PUSH_ANSWER_CODE	//7.5 int //代码
		public byte answer;	//UByte //0x01:同意 0x02:拒绝
		public PCustomDataType.PRelationInfo role;
		
		
		public RelationPushAnswerMsg_7_5(){
			role = new PCustomDataType.PRelationInfo();
		}
		
		public static int getCode(){
			return 1797;//(7<<8)+5;
		}
		
		public void read( MemoryStream msdata){
			
			answer = proto_util.readUByte(msdata);	//UByte //0x01:同意 0x02:拒绝
			
			role.read(msdata);
		}
		
		
	}
public class RelationPushDelMsg_7_8: BaseProto{

		//D_CODE CODE = RELATION_PUSH_DEL_CODE	//7.8 int //代码
		public ulong roleId;	//UInt64 //关系人ID
		
		
		public RelationPushDelMsg_7_8(){
		}
		
		public static int getCode(){
			return 1800;//(7<<8)+8;
		}
		
		public void read( MemoryStream msdata){
			
			roleId = proto_util.readULong(msdata);	//UInt64 //关系人ID
		}
		
		
	}
/// <summary>
/// Online or offline push for one relation; isOnline is a single byte read after the eight-byte
/// role id.
/// </summary>
public class RelationPushOnlineMsg_7_9: BaseProto{

		//D_CODE CODE = RELATION_PUSH_ONLINE_CODE	//7.9 int //代码
		public ulong roleId;	//UInt64 //关系人ID
		public byte isOnline;	//UByte //上线或下线
		
		
		public RelationPushOnlineMsg_7_9(){
		}
		
		public static int getCode(){
			return 1801;//(7<<8)+9;
		}
		
		public void read( MemoryStream msdata){
			
			roleId = proto_util.readULong(msdata);	//UInt64 //关系人ID
			
			isOnline = proto_util.readUByte(msdata);	//UByte //上线或下线
		}
		
		
	}
/// <summary>
/// Search result: the status code comes before the list, and the list is still read when the code
/// reports no such role.
/// </summary>
public class RelationSearchFriendMsg_7_19: BaseProto{

		//D_CODE CODE = RELATION_SEARCH_FRIEND_CODE	//7.19 int //代码
		public ushort code;	//UInt16 //0x01:搜索成功 0x00:搜索角色不存在
		public List<PCustomDataType.PRelationNear> list;
		
		
		public RelationSearchFriendMsg_7_19(){
			list = new List<PCustomDataType.PRelationNear>();
		}
		
		public static int getCode(){
			return 1811;//(7<<8)+19;
		}
		
		public void read( MemoryStream msdata){
			
			code = proto_util.readUShort(msdata);	//UInt16 //0x01:搜索成功 0x00:搜索角色不存在
			PCustomDataType.PRelationNear.readLoop(msdata, list);
		}
		
		
	}
public class RelationUpdateFriendMsg_7_21: BaseProto{

		//D_CODE CODE = RELATION_PUSH_BE_OPEN_FUNCTION_CODE	//7.21 int //代码
		public PCustomDataType.PRelationInfo friend;
		
		
		public RelationUpdateFriendMsg_7_21(){
			friend = new PCustomDataType.PRelationInfo();
		}
		
		public static int getCode(){
			return 1813;//(7<<8)+21;
		}
		
		public void read( MemoryStream msdata){
			friend.read(msdata);
		}
		
		
	}
/// <summary>
/// Hate value update for a role; unlike its siblings this type does not derive from BaseProto.
/// </summary>
public class RelationUpdateHateMsg_7_24{

		//D_CODE CODE = RELATION_UPDATE_HATE_CODE	//7.24 int //代码
		public ulong roleId;	//UInt64 //角色id
		public uint hate;	//UInt32 //仇恨值
		
		
		public RelationUpdateHateMsg_7_24(){
		}
		
		public static int getCode(){
			return 1816;//(7<<8)+24;
		}
		
		public void read( MemoryStream msdata){
			
			roleId = proto_util.readULong(msdata);	//UInt64 //角色id
			
			hate = proto_util.readUInt(msdata);	//UInt32 //仇恨值
		}
		
		
	}
/// <summary>
/// Closeness update: eight-byte role id, then a four-byte value.
/// </summary>
public class RelationUpdateIntimateMsg_7_14: BaseProto{

		//D_CODE CODE = RELATION_UPDATE_INTIMATE_CODE	//7.14 int //代码
		public ulong roleId;	//UInt64 //角色id
		public uint intimate;	//UInt32 //亲密度
		
		
		public RelationUpdateIntimateMsg_7_14(){
		}
		
		public static int getCode(){
			return 1806;//(7<<8)+14;
		}
		
		public void read( MemoryStream msdata){
			
			roleId = proto_util.readULong(msdata);	//UInt64 //角色id
			
			intimate = proto_util.readUInt(msdata);	//UInt32 //亲密度
		}
		
		
	}
}
