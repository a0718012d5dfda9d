/*
 * Decodes three message types with the same hotfix-guarded constructor, getCode and read members
 * as the other message classes. Each getCode is 39 * 256 plus the class suffix, giving 9985, 9986
 * and 9987. Each read fills the fields in declaration order, either through PMedicine.readLoop for
 * a list or through a single PMedicine's own read.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto {
/// <summary>
/// read takes fightPoint as an unsigned int, then a list of PMedicine entries into the list created
/// in the constructor.
/// </summary>
public class MedicineInfoMsg_39_1 : BaseProto {
	public uint fightPoint;
	public List<PCustomDataType.PMedicine> list;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public MedicineInfoMsg_39_1() {
this.list = new List<PCustomDataType.PMedicine>();
		XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		XLua.DelegateBridge hotfix = __Hotfix0_getCode;
		if (hotfix != null) {
			return hotfix.__Gen_Delegate_Imp18();
		}
		return 9985;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		fightPoint = proto_util.readUInt(msdata);
		PCustomDataType.PMedicine.readLoop(msdata, list);
	}
}

/// <summary>
/// Holds one PMedicine instead of a list; it is built in the constructor, so read can call
/// medicine.read directly after code and fightPoint and decode the nested record from the same
/// stream.
/// </summary>
public class MedicineUpgradeMsg_39_2 : BaseProto {
	public ushort code;
	public uint fightPoint;
	public PCustomDataType.PMedicine medicine;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public MedicineUpgradeMsg_39_2() {
this.medicine = new PCustomDataType.PMedicine();
		XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		XLua.DelegateBridge hotfix = __Hotfix0_getCode;
		if (hotfix != null) {
			return hotfix.__Gen_Delegate_Imp18();
		}
		return 9986;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		fightPoint = proto_util.readUInt(msdata);
		medicine.read(msdata);
	}
}

/// <summary>
/// Same layout as MedicineInfoMsg_39_1: fightPoint, then a PMedicine list.
/// </summary>
public class MedicineOneKeyUpgradeMsg_39_3 : BaseProto {
	public uint fightPoint;
	public List<PCustomDataType.PMedicine> list;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public MedicineOneKeyUpgradeMsg_39_3() {
this.list = new List<PCustomDataType.PMedicine>();
		XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		XLua.DelegateBridge hotfix = __Hotfix0_getCode;
		if (hotfix != null) {
			return hotfix.__Gen_Delegate_Imp18();
		}
		return 9987;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		fightPoint = proto_util.readUInt(msdata);
		PCustomDataType.PMedicine.readLoop(msdata, list);
	}
}
}
