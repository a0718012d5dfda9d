/*
 * Decodes a message whose one field, state, is read as a ushort. getCode, read and the constructor
 * each defer to an assigned static bridge.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
	public class ConvoyDoubleStateMsg_85_2 : BaseProto
	{
		public ushort state;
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
			// Fallback code used when no getCode bridge is set.
			return (21762);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			// Read as an unsigned 16-bit value, so state can range from 0 to 65535.
			state = proto_util.readUShort(msdata);
		}
		public ConvoyDoubleStateMsg_85_2()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
