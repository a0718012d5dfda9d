/*
 * Decodes a set of message types, one class per message: each holds that message's fields, getCode
 * returns the message's fixed numeric id, and read fills the fields from a MemoryStream through
 * proto_util and the PCustomDataType readLoop helpers. Each constructor, getCode and read first
 * looks at a private static XLua.DelegateBridge for that member. When that bridge is assigned, the
 * bridge's delegate runs and the C# body after the check is skipped; constructors still run their
 * field initializers first. A caller creates an instance and then calls read with msdata
 * positioned at the message's first field, since read starts consuming at once.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto {
/// <summary>
/// Fifteen fields, all assigned by read in declaration order; name and customIcon start as empty
/// strings, so a new instance has no null strings before read runs.
/// </summary>
public class TrumpShowMsg_38_21 : BaseProto {
	public ushort code;
	public ulong roleId;
	public string name;
	public ulong fightPoint;
	public byte sex;
	public byte job;
	public ushort lvl;
	public byte vip;
	public uint star;
	public uint trumpId;
	public byte chatType;
	public string customIcon;
	public byte chatBeautify;
	public ushort photoFrame;
	public ushort chatBubble;
	/// <summary>
	/// Hotfix slots: each is null until assigned from outside through XLua, and a non-null slot
	/// takes over the matching constructor, read or getCode. Being static, there is one set per
	/// class, and every class below declares its own three.
	/// </summary>
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpShowMsg_38_21() {
// These initializers run before the hotfix check, so a constructor hotfix already sees both
// strings set to empty.
this.name = string.Empty;
this.customIcon = string.Empty;
		XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp16(this);
		}
	}

	/// <summary>
	/// Returns 9749 unless a hotfix overrides it; 9749 is 38 * 256 + 21, the two numbers in the
	/// class name, and every getCode in this file follows that same sum, for example 9760 = 9728 +
	/// 32 for TrumpSoulMsg_38_32.
	/// </summary>
	public static int getCode() {
		XLua.DelegateBridge hotfix = __Hotfix0_getCode;
		if (hotfix != null) {
			return hotfix.__Gen_Delegate_Imp18();
		}
		return 9749;
	}

	/// <summary>
	/// With a hotfix set, the delegate gets this instance and the stream and read returns at once,
	/// so none of the proto_util calls below run and the stream is handled by the hotfix alone.
	/// </summary>
	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		// Fields are taken from msdata one after another in exactly this order, which must match
		// the layout of the data; moving one line would put every later field onto the wrong
		// bytes.
		code = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		fightPoint = proto_util.readULong(msdata);
		sex = proto_util.readUByte(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		star = proto_util.readUInt(msdata);
		trumpId = proto_util.readUInt(msdata);
		chatType = proto_util.readUByte(msdata);
		// The second string comes late in the layout, between chatType and chatBeautify, not next
		// to name.
		customIcon = proto_util.readString(msdata);
		chatBeautify = proto_util.readUByte(msdata);
		photoFrame = proto_util.readUShort(msdata);
		chatBubble = proto_util.readUShort(msdata);
	}
}

/// <summary>
/// One-field message: read takes a single unsigned int into soul, and the constructor has no
/// initializers, so the hotfix check is all it does.
/// </summary>
public class TrumpSoulMsg_38_32 {
	public uint soul;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpSoulMsg_38_32() {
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
		return 9760;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		soul = proto_util.readUInt(msdata);
	}
}

/// <summary>
/// The whole payload is one list of PTrumpSet entries; the list is created before the hotfix check,
/// so it exists both for a constructor hotfix and for read.
/// </summary>
public class TrumpSetInfoMsg_38_8 {
	public List<PCustomDataType.PTrumpSet> list;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpSetInfoMsg_38_8() {
this.list = new List<PCustomDataType.PTrumpSet>();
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
		return 9736;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		// readLoop is handed the list object created in the constructor rather than a new one, so
		// any reference already held to list sees what readLoop writes into it.
		PCustomDataType.PTrumpSet.readLoop(msdata, list);
	}
}

/// <summary>
/// Same shape as TrumpSetInfoMsg_38_8 but with PTrump entries read into updateList; getCode gives
/// the same 9736, as both names end in 38_8.
/// </summary>
public class TrumpUpdateMsg_38_8 {
	public List<PCustomDataType.PTrump> updateList;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpUpdateMsg_38_8() {
this.updateList = new List<PCustomDataType.PTrump>();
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
		return 9736;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		PCustomDataType.PTrump.readLoop(msdata, updateList);
	}
}

/// <summary>
/// Mixes scalars and two key-value lists: read takes code, trumpId and isAuto first, then the two
/// lists.
/// </summary>
public class TrumpTrainMsg_38_5 : BaseProto {
	public ushort code;
	public uint trumpId;
	public bool isAuto;
	public List<PCustomDataType.PKeyValue> value;
	public List<PCustomDataType.PKeyValue> talent;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpTrainMsg_38_5() {
// Both lists exist before any hotfix runs and before read, which passes them to readLoop as
// targets.
this.value = new List<PCustomDataType.PKeyValue>();
this.talent = new List<PCustomDataType.PKeyValue>();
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
		return 9733;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		trumpId = proto_util.readUInt(msdata);
		isAuto = proto_util.readBool(msdata);
		// Both lists go through the same PKeyValue.readLoop, so only their order tells them apart:
		// the first block fills value, the second fills talent.
		PCustomDataType.PKeyValue.readLoop(msdata, value);
		PCustomDataType.PKeyValue.readLoop(msdata, talent);
	}
}

/// <summary>
/// Like TrumpTrainMsg_38_5 without isAuto and talent: code, trumpId, then one PKeyValue list into
/// value.
/// </summary>
public class TrumpTrainSaveMsg_38_6 : BaseProto {
	public ushort code;
	public uint trumpId;
	public List<PCustomDataType.PKeyValue> value;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpTrainSaveMsg_38_6() {
this.value = new List<PCustomDataType.PKeyValue>();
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
		return 9734;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		trumpId = proto_util.readUInt(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata, value);
	}
}

/// <summary>
/// read takes code, trumpId and transLvl, then a PKeyValue list into talent; transLvl is a byte, so
/// it holds 0 to 255.
/// </summary>
public class TrumpTransMsg_38_7 : BaseProto {
	public ushort code;
	public uint trumpId;
	public byte transLvl;
	public List<PCustomDataType.PKeyValue> talent;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpTransMsg_38_7() {
this.talent = new List<PCustomDataType.PKeyValue>();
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
		return 9735;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		trumpId = proto_util.readUInt(msdata);
		transLvl = proto_util.readUByte(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata, talent);
	}
}

/// <summary>
/// Carries only code, so read takes one unsigned short and nothing more.
/// </summary>
public class TrumpUpgradeMarkMsg_38_31 {
	public ushort code;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpUpgradeMarkMsg_38_31() {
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
		return 9759;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
	}
}

/// <summary>
/// read takes code and then id as an unsigned int.
/// </summary>
public class TrumpRecycleMarkMsg_38_29 {
	public ushort code;
	public uint id;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpRecycleMarkMsg_38_29() {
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
		return 9757;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		id = proto_util.readUInt(msdata);
	}
}

/// <summary>
/// Four fields in stream order code, id, type, newSkill, with type a single byte between the two
/// unsigned ints.
/// </summary>
public class TrumpUpgradeRebirthSkillMsg_38_40 {
	public ushort code;
	public uint id;
	public byte type;
	public uint newSkill;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpUpgradeRebirthSkillMsg_38_40() {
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
		return 9768;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		id = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		newSkill = proto_util.readUInt(msdata);
	}
}

/// <summary>
/// group and set are single bytes read after code, each in the range 0 to 255.
/// </summary>
public class TrumpUseSetMsg_38_24 {
	public ushort code;
	public byte group;
	public byte set;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpUseSetMsg_38_24() {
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
		return 9752;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		group = proto_util.readUByte(msdata);
		set = proto_util.readUByte(msdata);
	}
}

/// <summary>
/// Shares the 38_24 suffix, and so the code 9752, with TrumpUseSetMsg_38_24; its layout is that
/// message's first two fields, code then group.
/// </summary>
public class TrumpUseGroupMsg_38_24 {
	public ushort code;
	public byte group;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpUseGroupMsg_38_24() {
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
		return 9752;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		group = proto_util.readUByte(msdata);
	}
}

/// <summary>
/// Reads code, id and skillId in that order; getCode returns 9733, the same as TrumpTrainMsg_38_5,
/// since both end in 38_5.
/// </summary>
public class TrumpUpgradeSkillMsg_38_5 {
	public ushort code;
	public uint id;
	public uint skillId;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpUpgradeSkillMsg_38_5() {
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
		return 9733;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		id = proto_util.readUInt(msdata);
		skillId = proto_util.readUInt(msdata);
	}
}

/// <summary>
/// No code field here: read starts with trumpPoint and countdown as unsigned ints, then remainTimes
/// as a byte (0 to 255) and nextPrice as an unsigned short (0 to 65535).
/// </summary>
public class TrumpTrumpPointMsg_38_9 {
	public uint trumpPoint;
	public uint countdown;
	public byte remainTimes;
	public ushort nextPrice;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpTrumpPointMsg_38_9() {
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
		return 9737;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		trumpPoint = proto_util.readUInt(msdata);
		countdown = proto_util.readUInt(msdata);
		remainTimes = proto_util.readUByte(msdata);
		nextPrice = proto_util.readUShort(msdata);
	}
}

/// <summary>
/// Same first three fields as TrumpUpgradeSkillMsg_38_5, plus replaceSkillId as a fourth unsigned
/// int.
/// </summary>
public class TrumpUnderstandSkillMsg_38_7 {
	public ushort code;
	public uint id;
	public uint skillId;
	public uint replaceSkillId;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpUnderstandSkillMsg_38_7() {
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
		return 9735;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		id = proto_util.readUInt(msdata);
		skillId = proto_util.readUInt(msdata);
		replaceSkillId = proto_util.readUInt(msdata);
	}
}

/// <summary>
/// Layout code, id, skillId, the same as TrumpUpgradeSkillMsg_38_5; only getCode, 9762, differs.
/// </summary>
public class TrumpResetSkillMsg_38_34 {
	public ushort code;
	public uint id;
	public uint skillId;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpResetSkillMsg_38_34() {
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
		return 9762;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		id = proto_util.readUInt(msdata);
		skillId = proto_util.readUInt(msdata);
	}
}

/// <summary>
/// Only code is read; 9783 is 9728 + 55.
/// </summary>
public class TrumpPutonEquipMsg_38_55 : BaseProto {
	public ushort code;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpPutonEquipMsg_38_55() {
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
		return 9783;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
	}
}

/// <summary>
/// Same single-field layout as TrumpPutonEquipMsg_38_55, with getCode 9744.
/// </summary>
public class TrumpSetDefendMsg_38_16 {
	public ushort code;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpSetDefendMsg_38_16() {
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
		return 9744;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
	}
}

/// <summary>
/// The whole payload is one PTrump list, read as in TrumpUpdateMsg_38_8 but into rentList.
/// </summary>
public class TrumpRentListMsg_38_15 {
	public List<PCustomDataType.PTrump> rentList;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpRentListMsg_38_15() {
this.rentList = new List<PCustomDataType.PTrump>();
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
		return 9743;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		PCustomDataType.PTrump.readLoop(msdata, rentList);
	}
}

/// <summary>
/// TrumpTalentUpMsg_38_51 and TrumpTalentUpMsg_38_52 have the same fields and read order, code then
/// talent; only getCode (9779 against 9780) and this class's BaseProto base tell them apart.
/// </summary>
public class TrumpTalentUpMsg_38_51 : BaseProto {
	public ushort code;
	public uint talent;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpTalentUpMsg_38_51() {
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
		return 9779;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		talent = proto_util.readUInt(msdata);
	}
}

public class TrumpTalentUpMsg_38_52 {
	public ushort code;
	public uint talent;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpTalentUpMsg_38_52() {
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
		return 9780;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		talent = proto_util.readUInt(msdata);
	}
}

/// <summary>
/// Reads code then id, the same layout as TrumpRecycleMarkMsg_38_29, with getCode 9767.
/// </summary>
public class TrumpRebirthMsg_38_39 {
	public ushort code;
	public uint id;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpRebirthMsg_38_39() {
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
		return 9767;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		id = proto_util.readUInt(msdata);
	}
}

/// <summary>
/// Reads code then id exactly as TrumpRebirthMsg_38_39 does; getCode returns 9764.
/// </summary>
public class TrumpRemoveEquipMsg_38_36 {
	public ushort code;
	public uint id;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_read;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	public TrumpRemoveEquipMsg_38_36() {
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
		return 9764;
	}

	public void read(MemoryStream msdata) {
		XLua.DelegateBridge hotfix = __Hotfix0_read;
		if (hotfix != null) {
			hotfix.__Gen_Delegate_Imp29(this, msdata);
			return;
		}

		code = proto_util.readUShort(msdata);
		id = proto_util.readUInt(msdata);
	}
}
}
