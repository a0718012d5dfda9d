/*
 * Decodes a single ushort code; getCode returns 9738, which is 38 * 256 + 10, unless its bridge
 * supplies a value.
 */
using System.IO;

namespace Proto
{
    public class TrumpAddTrumpPointMsg_38_10
    {
        public ushort code;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpAddTrumpPointMsg_38_10()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            return 9738;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            // A set bridge replaces the built-in read of code completely.
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
                this.code = proto_util.readUShort(msdata);
        }
    }
}
