/*
 * Decodes a message holding a list of PBossHandbook records. The constructor creates the list
 * before any constructor bridge runs, and read passes that same list to PBossHandbook.readLoop.
 * Each static bridge, when assigned, replaces the C# body of its method for every instance.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

/*
	BOSS图鉴信息
 */
namespace Proto 
{
	public class BossHandbookInfoMsg_87_1 : BaseProto
	{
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
			// Returned only while no getCode bridge is assigned.
			return (22273);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			PBossHandbook.readLoop(msdata, list);
		}
		public BossHandbookInfoMsg_87_1()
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
