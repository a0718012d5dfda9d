/*
 * Turns sixteen server messages into plain objects. Eight carry only a ushort result code, two
 * read scalar fields, and six decode records through the static readLoop of a PCustomDataType
 * type, sometimes after byte header fields. In every class the constructor allocates any lists and
 * then lets an XLua ctor bridge patch the object. getCode yields a literal that differs from every
 * other getCode in these files, unless its bridge replaces it. read either defers entirely to its
 * bridge or consumes the stream field by field. Each class keeps its own three static bridges, and
 * nothing else is shared between classes.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{

//客户端发送邀请
public class MuseInviteMsg_117_26:BaseProto
{
	/// <summary>
	/// This is the only field decoded, so on the C# path the message carries nothing besides this
	/// result status.
	/// </summary>
	public  ushort code;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseInviteMsg_117_26() {
		if (_c__Hotfix0_ctor != null) {
			// The bridge receives the new object itself, so a patch can preset fields before any
			// read happens.
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		// Returned when no getCode bridge is installed. Because getCode is static, the value can
		// be asked for before any instance exists.
		return 29978;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            // Returning here skips the field read below, which leaves both the stream position and
            // code up to the patch.
            return;
		}
    	code = proto_util.readUShort(msdata);
	}
}

//剑侍处理驳回申请
public class MuseKnightApplyHandleMsg_117_6:BaseProto
{
	public  ushort code;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseKnightApplyHandleMsg_117_6() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		// Like every code-only message in this file, this one differs from its neighbours solely
		// in this literal and its class name.
		return 29958;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	code = proto_util.readUShort(msdata);
	}
}

//剑侍申请列表
public class MuseKnightApplyListMsg_117_5:BaseProto
{
	/// <summary>
	/// Starts empty from the constructor and is filled only by read. No shown code replaces it with
	/// a different list.
	/// </summary>
	public List<PCustomDataType.PMuseKnightApply> list;



	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseKnightApplyListMsg_117_5() {
		this.list =  new List<PCustomDataType.PMuseKnightApply>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29957;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// No count is read here, so PMuseKnightApply.readLoop must itself work out from the stream
    	// how many records fill list.
    	PCustomDataType.PMuseKnightApply.readLoop(msdata,list); 
	}
}

//客户端发送申请战队
public class MuseKnightApplyMsg_117_4:BaseProto
{
	public  ushort code;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseKnightApplyMsg_117_4() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29956;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// The read is identical to MuseKnightApplyHandleMsg_117_6, so only getCode tells the two
    	// replies apart.
    	code = proto_util.readUShort(msdata);
	}
}

//剑侍踢出自己战队
public class MuseKnightDelMsg_117_7:BaseProto
{
	public  ushort code;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseKnightDelMsg_117_7() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29959;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// A ushort result code is all that is taken from the stream. Any bytes after it stay
    	// unread by this method.
    	code = proto_util.readUShort(msdata);
	}
}

//剑侍邀请
public class MuseKnightInviteMsg_117_9:BaseProto
{
	public  ushort code;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseKnightInviteMsg_117_9() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29961;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	code = proto_util.readUShort(msdata);
	}
}

//剑侍收到缪斯邀请提醒
public class MuseKnightInviteTipsMsg_117_10:BaseProto
{
	/// <summary>
	/// Read before name, so the string starts only after this integer has been consumed.
	/// </summary>
	public  ulong id;
	public string name;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseKnightInviteTipsMsg_117_10() {
		// Defaults to empty rather than null, so callers that look at name before read runs, or
		// after a read bridge leaves it alone, still get a usable string.
		this.name =  string.Empty;
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29962;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	id = proto_util.readULong(msdata);
	// readString continues from where readULong stopped. Reordering these two lines would make
	// both fields come out wrong.
	name = proto_util.readString(msdata);

	}
}

//剑侍应答缪斯邀请
public class MuseKnightInviteReplyMsg_117_11:BaseProto
{
	public  ushort code;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseKnightInviteReplyMsg_117_11() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29963;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// Decoding matches MuseKnightInviteMsg_117_9: one ushort and nothing more.
    	code = proto_util.readUShort(msdata);
	}
}

//剑侍自己退出战队
public class MuseKnightQuitMsg_117_12:BaseProto
{
	public  ushort code;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseKnightQuitMsg_117_12() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29964;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	code = proto_util.readUShort(msdata);
	}
}

//剑侍向上拉
public class MuseKnightUpMsg_117_8:BaseProto
{
	public  ushort code;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseKnightUpMsg_117_8() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29960;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// This is the last of the eight code-only classes in this file, and its read body is the
    	// same as theirs.
    	code = proto_util.readUShort(msdata);
	}
}

//上赛季排行榜
public class MuseLastRankMsg_117_20:BaseProto
{
	/// <summary>
	/// A single header byte that precedes the rank records on the wire.
	/// </summary>
	public byte  type;
	public List<PCustomDataType.PMuseRank> list;



	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseLastRankMsg_117_20() {
		this.list =  new List<PCustomDataType.PMuseRank>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29972;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	type = proto_util.readUByte(msdata);
	// Uses the same element type and readLoop as MuseRankMsg_117_21. That class also reads page
	// and pageSum bytes before its records, which this one does not.
	PCustomDataType.PMuseRank.readLoop(msdata,list); 
	}
}

//列表
public class MuseListMsg_117_1:BaseProto
{
	public List<PCustomDataType.PMuseInfo> list;



	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseListMsg_117_1() {
		this.list =  new List<PCustomDataType.PMuseInfo>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29953;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// The stream starts directly with the records, because no code or header field is read
    	// first.
    	PCustomDataType.PMuseInfo.readLoop(msdata,list); 
	}
}

// 战令
public class MusePassRewardMsg_117_16:BaseProto
{
	/// <summary>
	/// muse and knight share an element type, so only the order of the two readLoop calls in read
	/// decides which entries land in which list.
	/// </summary>
	public List<PCustomDataType.PKeyValue> muse;
	public List<PCustomDataType.PKeyValue> knight;



	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MusePassRewardMsg_117_16() {
		this.muse =  new List<PCustomDataType.PKeyValue>();
		this.knight =  new List<PCustomDataType.PKeyValue>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29968;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	PCustomDataType.PKeyValue.readLoop(msdata,muse); 
	// This call must stay second. Both calls run identical readLoop logic, so exchanging them
	// would silently swap the two lists instead of failing.
	PCustomDataType.PKeyValue.readLoop(msdata,knight); 
	}
}

//缪斯全局
public class MuseRankMsg_117_21:BaseProto
{
	/// <summary>
	/// type, page and pageSum are read in that order before the records. As byte fields, each holds
	/// a value from 0 to 255.
	/// </summary>
	public byte  type;
	public byte  page;
	public byte  pageSum;
	public List<PCustomDataType.PMuseRank> list;



	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseRankMsg_117_21() {
		this.list =  new List<PCustomDataType.PMuseRank>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29973;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	type = proto_util.readUByte(msdata);
	page = proto_util.readUByte(msdata);
	pageSum = proto_util.readUByte(msdata);
	// The records follow the three header bytes. If a header read were dropped, readLoop would
	// start one field early and misparse the list.
	PCustomDataType.PMuseRank.readLoop(msdata,list); 
	}
}

//搜索
public class MuseSearchMsg_117_19:BaseProto
{
	/// <summary>
	/// Holds the same element type, decoded the same way, as MuseListMsg_117_1. Only the getCode
	/// value distinguishes the two messages.
	/// </summary>
	public List<PCustomDataType.PMuseInfo> list;



	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseSearchMsg_117_19() {
		this.list =  new List<PCustomDataType.PMuseInfo>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29971;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	PCustomDataType.PMuseInfo.readLoop(msdata,list); 
	}
}

//缪斯状态
public class MuseStateMsg_117_0:BaseProto
{
	public byte  state;
	public ulong  id;



	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MuseStateMsg_117_0() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 29952;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// state is read before id. Reordering these lines would misread both fields.
    	state = proto_util.readUByte(msdata);
	id = proto_util.readULong(msdata);

	}
}
 
} 
