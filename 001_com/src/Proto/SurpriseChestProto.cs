/*
 * Decodes five chest replies from a MemoryStream. One carries only a ushort code. Three carry the
 * code followed by a PSurpriseChest list. One has no code and carries two lists read back to back:
 * chest entries, then log entries. Each class builds its lists before calling its XLua ctor
 * bridge. Each read either hands the whole decode to its bridge or reads fields in declaration
 * order, so field order and wire order must stay aligned.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{

//帮助
public class SurpriseChestHelpMsg_119_5:BaseProto
{
	public  ushort  code;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public SurpriseChestHelpMsg_119_5() {
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		// The four literals below run consecutively from 30465 to 30468, in the order info, open,
		// reward, use. This one is distinct from all of them.
		return 30469;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	code = proto_util.readUShort(msdata);
	}
}

//信息
public class SurpriseChestInfoMsg_119_1:BaseProto
{
	public List<PCustomDataType.PSurpriseChest> box;
	public List<PCustomDataType.PSurpriseChestLog> log;



	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public SurpriseChestInfoMsg_119_1() {
		// Both lists exist before the ctor bridge runs, so a patch can inspect or fill either of
		// them.
		this.box =  new List<PCustomDataType.PSurpriseChest>();
		this.log =  new List<PCustomDataType.PSurpriseChestLog>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 30465;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// No length is read between the two loops. The first readLoop must stop exactly at the end
    	// of the chest records, or the log entries start at the wrong offset.
    	PCustomDataType.PSurpriseChest.readLoop(msdata,box); 
	PCustomDataType.PSurpriseChestLog.readLoop(msdata,log); 
	}
}

//打开一个格子结果
public class SurpriseChestOpenPosMsg_119_2:BaseProto
{
	public  ushort  code;
	public List<PCustomDataType.PSurpriseChest> box;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public SurpriseChestOpenPosMsg_119_2() {
		this.box =  new List<PCustomDataType.PSurpriseChest>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 30466;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// code precedes the box list here and in the two following messages, whose read bodies are
    	// identical to this one apart from the class they fill.
    	code = proto_util.readUShort(msdata);
	PCustomDataType.PSurpriseChest.readLoop(msdata,box); 
	}
}

//宝箱栏位打开全部获取
public class SurpriseChestRewardMsg_119_3:BaseProto
{
	public  ushort  code;
	public List<PCustomDataType.PSurpriseChest> box;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public SurpriseChestRewardMsg_119_3() {
		this.box =  new List<PCustomDataType.PSurpriseChest>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 30467;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// The layout matches the open and use replies, so changing the PSurpriseChest format
    	// affects all three decoders at once.
    	code = proto_util.readUShort(msdata);
	PCustomDataType.PSurpriseChest.readLoop(msdata,box); 
	}
}

//宝箱栏位使用
public class SurpriseChestUseMsg_119_4:BaseProto
{
	public  ushort  code;
	public List<PCustomDataType.PSurpriseChest> box;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public SurpriseChestUseMsg_119_4() {
		this.box =  new List<PCustomDataType.PSurpriseChest>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 30468;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// As in the two classes above, box is filled only after code has been read. Whatever
    	// records follow the code are decoded whatever its value is.
    	code = proto_util.readUShort(msdata);
	PCustomDataType.PSurpriseChest.readLoop(msdata,box); 
	}
}
 
} 
