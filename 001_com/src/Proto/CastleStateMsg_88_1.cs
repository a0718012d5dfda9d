/*
 * Decodes a message of a byte state followed by a uint time. Each static bridge, when assigned,
 * replaces the C# body of its method.
 */
using System.IO;

namespace Proto
{
public class CastleStateMsg_88_1 : BaseProto
{
	public byte state;
	public uint time;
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
		return (22529);
	}
	
	public void read(MemoryStream msdata)
	{
		XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
		if (_Gen_Base != null)
		{
				_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
				return;
		}
		// state is read first and time second. This order must match the stream, since each read
		// advances the position used by the next.
		state = proto_util.readUByte (msdata);
		time = proto_util.readUInt (msdata);
	}
	public CastleStateMsg_88_1()
	{
        XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
	    if (_Gen_Base != null)
	    {
	            _Gen_Base.__Gen_Delegate_Imp16(this);
	    }
	}
}
}
