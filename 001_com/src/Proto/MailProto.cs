/*
 * Decodes three mail replies from a MemoryStream into public fields of BaseProto subclasses. Each
 * class has a static getCode that returns a fixed literal unless an XLua bridge overrides it. Its
 * read either hands the whole decode to a bridge or pulls fields from the stream in declaration
 * order. Every bridge field is static, so installing one affects all instances of that class.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{

public class MailDelAllMsg_12_7:BaseProto
{
	public  ushort  code;
	public  byte  sort;

	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    /// <summary>
    /// The constructor lets the ctor bridge act on the object after its own setup, so a patch sees
    /// fields that are already initialised.
    /// </summary>
    public MailDelAllMsg_12_7() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 3079;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// The line order here sets the wire order: a ushort code, then a byte sort. Swapping the
    	// lines would misread both values.
    	code = proto_util.readUShort(msdata);
	sort = proto_util.readUByte(msdata);
	}
}

//删除邮件
public class MailDelMailMsg_12_3:BaseProto
{
	public  ushort  code;
	public List<uint> mailIds;
	public  byte  totalCount;

	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MailDelMailMsg_12_3() {
		// The list exists before the ctor bridge or readLoopUInt sees it, so neither is handed
		// null.
		this.mailIds =  new List<uint>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 3075;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	code = proto_util.readUShort(msdata);
	// readLoopUInt fills mailIds in place, so totalCount is read only after the whole id sequence
	// has been consumed.
	proto_util.readLoopUInt(msdata,mailIds);
	totalCount = proto_util.readUByte(msdata);
	}
}

public class MailGetAllAttachMsg_12_8:BaseProto
{
	public  ushort  code;
	public  byte  sort;
	public List<uint> idlist;

	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public MailGetAllAttachMsg_12_8() {
		this.idlist =  new List<uint>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 3080;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	code = proto_util.readUShort(msdata);
	sort = proto_util.readUByte(msdata);
	// Here the list is read last, after code and sort, whereas MailDelMailMsg_12_3 reads a byte
	// after its list.
	proto_util.readLoopUInt(msdata,idlist);
	}
}
 
} 
