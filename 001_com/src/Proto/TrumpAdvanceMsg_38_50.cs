/*
 * Decodes a ushort code followed by a byte isDouble when no hotfix bridge is set; the constructor
 * and getCode likewise check their own bridges first.
 */
using System.IO;

namespace Proto
{
    public class TrumpAdvanceMsg_38_50 : BaseProto
    {
        public ushort code;
        public byte isDouble;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpAdvanceMsg_38_50()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9778 is 38 * 256 + 50.
            return 9778;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                // code comes first, and isDouble is the single byte after it.
                this.code = proto_util.readUShort(msdata);
                this.isDouble = proto_util.readUByte(msdata);
            }
        }
    }
}
