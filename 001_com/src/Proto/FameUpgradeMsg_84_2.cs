/*
 * Decodes a reply carrying only a ushort code, read from the stream unless a read bridge is
 * assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto 
{
	public class FameUpgradeMsg_84_2 : BaseProto
	{
		public ushort code;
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
			return (21506);
		}
		
		public void read(MemoryStream msdata)
		{
			XLua.DelegateBridge _Gen_Base = __Hotfix0_read;
			if (_Gen_Base != null)
			{
					_Gen_Base.__Gen_Delegate_Imp29(this, msdata);
					return;
			}
			code= proto_util.readUShort (msdata);
		}
		/// <summary>
		/// The constructor sets no fields itself, so code keeps its default zero until read runs or
		/// the bridge assigns it.
		/// </summary>
		public FameUpgradeMsg_84_2()
		{
		    XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
