/*
 * Decodes a reply of a ushort code, a byte freeTimes and a byte color, read in that order. Each
 * method defers to its static bridge when one is assigned.
 */
using System.IO;

namespace Proto
{
	public class ConvoyRefreshColorMsg_85_3
	{
		public ushort code;
		public byte freeTimes;
		public byte color;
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
			return (21763);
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
			freeTimes = proto_util.readUByte(msdata);
			// Read last. If the sender's field order differed, freeTimes and color would swap
			// silently, since both are bytes.
			color = proto_util.readUByte(msdata);
		}
		public ConvoyRefreshColorMsg_85_3()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}	
	}
}
