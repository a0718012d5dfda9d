/*
 * Decodes a reply that carries only a ushort code. getCode, read and the constructor each defer to
 * an assigned static bridge.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
	public class ConvoyFlyToMeMsg_85_12 : BaseProto
	{
		public ushort code;
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_getCode;
		/// <summary>
		/// Static, so assigning a bridge here changes how every instance of this class is read.
		/// </summary>
		private static XLua.DelegateBridge __Hotfix0_read;
		public static int getCode()
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_getCode;
			if (_Gen_Base != null)
			{
					return _Gen_Base.__Gen_Delegate_Imp18();
			}
			// Returned only when no getCode bridge is set.
			return (21772);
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
		}
		public ConvoyFlyToMeMsg_85_12()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
