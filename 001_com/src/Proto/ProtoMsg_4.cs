/*
 * Decodes two message types with the same hotfix-guarded constructor, getCode and read members as
 * the other message classes; getCode values are 4 * 256 plus the class suffix, giving 1071 and
 * 1066.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto {
public class MapAttrUpdateMsg_4_47 : BaseProto {
	public ulong roleId;
	public ulong fightPoint;
	public List<PCustomDataType.PAttrPiece> list;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public MapAttrUpdateMsg_4_47() {
this.list = new List<PCustomDataType.PAttrPiece>();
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
		return 1071;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}
		// The checksum test runs before any field is read; on failure read returns early, so a new
		// instance keeps roleId and fightPoint at 0 and list empty.
		if (!proto_util.IsChecksumValid(msdata)) {
			return;
		}

		roleId = proto_util.readULong(msdata);
		fightPoint = proto_util.readULong(msdata);
		PCustomDataType.PAttrPiece.readLoop(msdata, list);
	}
}

/// <summary>
/// Declares no fields: without a hotfix, read returns without touching msdata.
/// </summary>
public class MapDungeonResultMsg_4_42 : BaseProto {
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public MapDungeonResultMsg_4_42() {
		XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp16(this);
			return;
		}
	}

	public static int getCode() {
		XLua.DelegateBridge hotfix = __Hotfix0_getCode;
		if (hotfix != null) {
			return hotfix.__Gen_Delegate_Imp18();
		}
		return 1066;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}
	}
}
}
