/*
 * Decodes a message of a ulong id followed by a list of PPath entries. The constructor creates
 * paths so that read can hand it to PPath.readLoop after reading id; each method defers to its
 * static bridge when one is assigned.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
	public class ConvoyFairySyncPathMsg_85_12
	{
		public ulong id;
		public List<PPath> paths;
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
			id = proto_util.readULong(msdata);
			// Must follow the id read, since both come from the same stream in sequence.
			PPath.readLoop(msdata, paths);
		}
		public ConvoyFairySyncPathMsg_85_12()
		{
            paths = new List<PPath>();
            XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
