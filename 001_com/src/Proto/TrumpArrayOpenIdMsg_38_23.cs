/*
 * Decodes two bytes, group then set, unless a hotfix bridge replaces the read; getCode returns
 * 9751, which is 38 * 256 + 23.
 */
using System.IO;

namespace Proto
{
    public class TrumpArrayOpenIdMsg_38_23
    {
        public byte group;
        public byte set;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpArrayOpenIdMsg_38_23()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            return 9751;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                // Both fields are bytes, so only this order decides which value goes to group and
                // which to set.
                this.group = proto_util.readUByte(msdata);
                this.set = proto_util.readUByte(msdata);
            }
        }
    }
}
