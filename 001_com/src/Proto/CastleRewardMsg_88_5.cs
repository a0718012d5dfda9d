/*
 * Decodes a message holding a list of PGoodsSimple entries in reward. The constructor creates that
 * list so read can pass a non-null list to PGoodsSimple.readLoop.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
public class CastleRewardMsg_88_5 : BaseProto
{
	public List<PGoodsSimple> reward;
	private static XLua.DelegateBridge _c__Hotfix0_ctor;
	private static XLua.DelegateBridge __Hotfix0_getCode;
	private static XLua.DelegateBridge __Hotfix0_read;

	public static int getCode()
	{
		XLua.DelegateBridge _Gen_Base = __Hotfix0_getCode;
		if (_Gen_Base != null)
		{
				return _Gen_Base.__Gen_Delegate_Imp18();
		}
		return (22533);
	}
	
	public void read(MemoryStream msdata)
	{
		XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
		if (_Gen_Base != null)
		{
				_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
				return;
		}
		PGoodsSimple.readLoop(msdata,reward);
	}
	public CastleRewardMsg_88_5()
	{
        // Created before the constructor bridge runs, so an assigned bridge sees the list already
        // in place.
        reward = new List<PGoodsSimple>();
        XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
	    if (_Gen_Base != null)
	    {
	            _Gen_Base.__Gen_Delegate_Imp16(this);
	    }
	}
}
}
