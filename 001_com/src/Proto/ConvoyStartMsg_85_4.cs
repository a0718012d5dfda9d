/*
 * Decodes a reply of a ushort code, a byte fairy and a byte restConvoyTimes, read in that order.
 * Each method runs its static bridge instead of the C# body when the bridge is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
	public class ConvoyStartMsg_85_4 : BaseProto
	{
	public ushort code;
	public byte fairy;
	public byte restConvoyTimes;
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
			return (21764);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			code = proto_util.readUShort(msdata);
			fairy = proto_util.readUByte(msdata);
			// Read last, after fairy. Swapping these two lines would swap the two byte values
			// without any error.
			restConvoyTimes = proto_util.readUByte(msdata);
		}
		public ConvoyStartMsg_85_4()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
