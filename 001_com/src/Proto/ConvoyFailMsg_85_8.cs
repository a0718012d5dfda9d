/*
 * Decodes a message whose one field, reason, is a byte read from the stream. Each method defers to
 * its static bridge when one is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
	public class ConvoyFailMsg_85_8 : BaseProto
	{
		public byte reason;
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
			return (21768);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					// The bridge receives this instance and the stream, and reason stays zero
					// unless the bridge assigns it.
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			reason = proto_util.readUByte(msdata);
		}
		public ConvoyFailMsg_85_8()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
