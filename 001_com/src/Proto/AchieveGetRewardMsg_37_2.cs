/*
 * Decodes a two-field reply, code then id, both ushort, unless a hotfix bridge replaces the
 * constructor, getCode or read.
 */
using System.IO;

namespace Proto
{
    public class AchieveGetRewardMsg_37_2 : BaseProto
    {
        public ushort code;
        public ushort id;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public AchieveGetRewardMsg_37_2()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9474 is 37 * 256 + 2.
            return 9474;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                // Both fields have the same type, so swapping these two reads would exchange their
                // values without any error.
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUShort(msdata);
            }
        }
    }
}
