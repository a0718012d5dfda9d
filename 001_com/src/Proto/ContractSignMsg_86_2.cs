/*
 * Decodes a reply of a ushort code and three bytes, type, lvl and n, read in that fixed order.
 * getCode, read and the constructor each run their static bridge instead of the C# body when one
 * is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
	public class ContractSignMsg_86_2 : BaseProto
	{
		public ushort code;
		public byte type;
		public byte lvl;
		public byte n;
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
			// Fallback value, returned only while the getCode bridge field is null.
			return (22018);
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
			type = proto_util.readUByte(msdata);
			lvl = proto_util.readUByte(msdata);
			n = proto_util.readUByte(msdata);
		}
		public ContractSignMsg_86_2()
		{
            XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
		}
	}
}
