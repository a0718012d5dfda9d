/*
 * Decodes a message carrying one uint score. getCode, read and the constructor each defer to their
 * static bridge when one is assigned.
 */
using System.IO;

namespace Proto
{
public class CastleScoreMsg_88_4 : BaseProto
{
	public uint score;
	/// <summary>
	/// Static, so a bridge stored here applies to every instance of the class rather than to one
	/// object.
	/// </summary>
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
		return (22532);
	}
	
	public void read(MemoryStream msdata)
	{
		XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
		if (_Gen_Base != null)
		{
				_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
				return;
		}
		score = proto_util.readUInt (msdata);
	}
	public CastleScoreMsg_88_4()
	{
        XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
	    if (_Gen_Base != null)
	    {
	            _Gen_Base.__Gen_Delegate_Imp16(this);
	    }
	}
}
}
