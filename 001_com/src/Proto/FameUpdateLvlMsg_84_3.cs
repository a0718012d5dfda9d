/*
 * Decodes a message of a ulong id followed by a byte lvl. Each method defers to its static bridge
 * when one is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto 
{
	public class FameUpdateLvlMsg_84_3 : BaseProto
	{
		public ulong id;
		public byte lvl;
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
			// Fallback code, returned only while the getCode bridge is null.
			return (21507);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			id= proto_util.readULong (msdata);
			// Read after id. As a byte, lvl ranges from 0 to 255.
			lvl= proto_util.readUByte(msdata);
		}
		public FameUpdateLvlMsg_84_3()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
