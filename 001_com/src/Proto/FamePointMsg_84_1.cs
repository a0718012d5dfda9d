/*
 * Decodes a message whose one field, point, is read as a uint. getCode, read and the constructor
 * each defer to their static bridge when one is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto 
{
	public class FamePointMsg_84_1 : BaseProto
	{
		public uint point;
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
			return (21505);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			// As a uint, point ranges from 0 to 4294967295 and cannot be negative.
			point= proto_util.readUInt (msdata);
		}
		public FamePointMsg_84_1()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
