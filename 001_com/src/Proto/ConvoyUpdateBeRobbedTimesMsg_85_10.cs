/*
 * Decodes a message of a ulong id, a byte times and a list of ulong values in robRoles. The
 * constructor creates robRoles so that read can hand it to proto_util.readLoopULong after the two
 * fixed fields.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
	public class ConvoyUpdateBeRobbedTimesMsg_85_10 : BaseProto
	{
		public ulong id;
		public byte times;
		public List<ulong> robRoles;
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
			return (21770);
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
			times = proto_util.readUByte(msdata);
			// Fills the list created in the constructor. With a read bridge assigned, this line is
			// skipped.
			proto_util.readLoopULong(msdata, robRoles);
		}
		public ConvoyUpdateBeRobbedTimesMsg_85_10()
		{
            robRoles = new List<ulong>();
            XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
