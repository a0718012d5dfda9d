/*
 * Decodes a reply of a ushort code, a byte freeTimes and a byte fairy, taken from the stream in
 * that order. getCode, read and the constructor each run their static bridge instead of the C#
 * body when one is assigned.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ConvoyRefreshFairyMsg_85_3 : BaseProto
    {
        public ushort code;
        public byte freeTimes;
        public byte fairy;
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
			return (21763);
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
            freeTimes = proto_util.readUByte(msdata);
            // Both trailing fields are single bytes, so an order mismatch with the sender would
            // not fail but would swap their values.
            fairy = proto_util.readUByte(msdata);
        }

        public ConvoyRefreshFairyMsg_85_3()
        {
            XLua.DelegateBridge _Gen_Base = _c__Hotfix0_ctor;
		    if (_Gen_Base != null)
		    {
		            _Gen_Base.__Gen_Delegate_Imp16(this);
		    }
        }
    }
}
