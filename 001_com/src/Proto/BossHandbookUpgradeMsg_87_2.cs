/*
 * Decodes a reply made of a ushort code followed by a list of PBossHandbook records. getCode, read
 * and the constructor each use their bridge when it is assigned and fall back to the C# body
 * otherwise.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto 
{
	public class BossHandbookUpgradeMsg_87_2 : BaseProto
	{
		public ushort code;
		public List<PBossHandbook> list;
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
			return (22274);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			// The code must be read before the list, because fields are taken from the stream in
			// sequence and swapping them would misread every later byte.
			code= proto_util.readUShort (msdata);
			PBossHandbook.readLoop(msdata, list);
		}
		public BossHandbookUpgradeMsg_87_2()
		{
			list=new List<PBossHandbook>();
            XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
