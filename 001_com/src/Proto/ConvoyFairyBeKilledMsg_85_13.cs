/*
 * Decodes a message of a ulong id followed by a string name, read in that order. getCode, read and
 * the constructor each run their static bridge in place of the C# body when it is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
	public class ConvoyFairyBeKilledMsg_85_13 : BaseProto
	{
		public ulong id;
		public string name;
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
			return (21773);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			id = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
		}
		public ConvoyFairyBeKilledMsg_85_13()
		{
            // Set before the constructor bridge runs, so name starts non-null on a freshly built
            // instance.
            name = string.Empty;
            XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
