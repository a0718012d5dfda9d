/*
 * Decodes four reward-finding replies. Three of them begin with a ushort code, and their list
 * fields are filled by readLoop on PRewardFind, PGoodsSimple or PKeyValue. Construction, getCode
 * and read follow one pattern in all four classes. Lists are allocated before the XLua ctor bridge
 * runs. getCode returns its literal unless patched. read either defers wholly to its bridge or
 * reads the stream front to back in field order.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{

//宝箱信息
public class RewardFindInfoMsg_118_1:BaseProto
{
	public  ushort  code;
	public List<PCustomDataType.PRewardFind> list;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public RewardFindInfoMsg_118_1() {
		// Created here so that read can pass a non-null list to readLoop.
		this.list =  new List<PCustomDataType.PRewardFind>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 30209;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	code = proto_util.readUShort(msdata);
	// This class reads no record count, so PRewardFind.readLoop decides from the stream how many
	// records to take into list.
	PCustomDataType.PRewardFind.readLoop(msdata,list); 
	}
}

//一键探索
public class RewardFindOneKeyFindMsg_118_4:BaseProto
{
	public  ushort  code;
	public List<PCustomDataType.PGoodsSimple> reward;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public RewardFindOneKeyFindMsg_118_4() {
		this.reward =  new List<PCustomDataType.PGoodsSimple>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 30212;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	code = proto_util.readUShort(msdata);
	// Same layout as the single-find reply below, except that this one has no id byte between code
	// and the goods list.
	PCustomDataType.PGoodsSimple.readLoop(msdata,reward); 
	}
}

//一键探索返回
public class RewardFindOneKeyInfoMsg_118_3:BaseProto
{
	public List<PCustomDataType.PKeyValue> costInfo;



	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public RewardFindOneKeyInfoMsg_118_3() {
		this.costInfo =  new List<PCustomDataType.PKeyValue>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 30211;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	// Unlike the other three reward replies, this one has no code field, so the stream starts
    	// directly with the PKeyValue records.
    	PCustomDataType.PKeyValue.readLoop(msdata,costInfo); 
	}
}

//单个探索
public class RewardFindSingleFindMsg_118_2:BaseProto
{
	public  ushort  code;
	public byte  id;
	public List<PCustomDataType.PGoodsSimple> reward;


	#region Attribute
	private static XLua.DelegateBridge _c__Hotfix0_ctor;

	private static XLua.DelegateBridge __Hotfix0_getCode;

	private static XLua.DelegateBridge __Hotfix0_read;
    #endregion

    public RewardFindSingleFindMsg_118_2() {
		this.reward =  new List<PCustomDataType.PGoodsSimple>();
		if (_c__Hotfix0_ctor != null) {
			_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
		}
	}

	public static int getCode() {
		if (__Hotfix0_getCode != null) {
			return __Hotfix0_getCode.__Gen_Delegate_Imp18();
		}

		return 30210;
	}

	public void read(MemoryStream msdata) {
		if (__Hotfix0_read != null) {
			__Hotfix0_read.__Gen_Delegate_Imp29(this,msdata);
            return;
		}
    	code = proto_util.readUShort(msdata);
	// A single byte sits between code and the reward list. It is the only scalar besides code in
	// these reward messages.
	id = proto_util.readUByte(msdata);
	PCustomDataType.PGoodsSimple.readLoop(msdata,reward); 
	}
}
 
} 
