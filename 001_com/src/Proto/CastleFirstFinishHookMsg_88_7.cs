/*
 * Decodes a message of four fields read in a fixed order: a ulong roleId, a string name, a byte
 * hook and a uint score. Each static bridge, if assigned, replaces its method's C# body.
 */
using System.IO;

namespace Proto
{
public class CastleFirstFinishHookMsg_88_7 : BaseProto
{
	public ulong roleId;
	public string name;
	public byte hook;
	public uint score;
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
		return (22535);
	}
	
	public void read(MemoryStream msdata)
	{
		XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
		if (_Gen_Base != null)
		{
				_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
				return;
		}
		roleId = proto_util.readULong (msdata);
		name = proto_util.readString (msdata);
		hook = proto_util.readUByte (msdata);
		score = proto_util.readUInt (msdata);
	}
	public CastleFirstFinishHookMsg_88_7()
	{
        // name starts empty, so an instance whose read was bridged or never called still holds a
        // non-null string unless a bridge changes it.
        name = string.Empty;
        XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
	    if (_Gen_Base != null)
	    {
	            _Gen_Base.__Gen_Delegate_Imp16(this);
	    }
	}
}
}
