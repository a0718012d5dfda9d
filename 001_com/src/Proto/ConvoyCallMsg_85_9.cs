/*
 * Decodes a reply of a ushort code followed by a byte fairy. Each method defers to its static
 * bridge when that bridge is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
	public class ConvoyCallMsg_85_9 : BaseProto
	{
		public ushort code;
		public byte fairy;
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
			return (21769);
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
			// Read after code. As a byte, fairy holds a value from 0 to 255.
			fairy = proto_util.readUByte(msdata);
		}
		public ConvoyCallMsg_85_9()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
