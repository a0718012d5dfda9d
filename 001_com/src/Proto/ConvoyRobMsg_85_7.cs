/*
 * Decodes a reply of a ushort code followed by a byte restRobTimes. Each method defers to its
 * static bridge when one is assigned.
 */
using System.IO;

namespace Proto
{
	public class ConvoyRobMsg_85_7
	{
		public ushort code;
		public byte restRobTimes;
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
			// Returned while no getCode bridge is set.
			return (21767);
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
			// Read only after code. As a byte, restRobTimes ranges from 0 to 255.
			restRobTimes = proto_util.readUByte(msdata);
		}
		public ConvoyRobMsg_85_7()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
