/*
 * Decodes a ulong roleId followed by a byte lvl; the constructor, getCode and read each defer
 * entirely to a static hotfix bridge when one is set.
 */
using System.IO;

namespace Proto
{
    public class AchieveUpdateTitleMsg_37_12 : BaseProto
    {
        public ulong roleId;
        public byte lvl;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public AchieveUpdateTitleMsg_37_12()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9484 is 37 * 256 + 12.
            return 9484;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                // roleId comes first in the stream, so reading lvl first would misalign both
                // values.
                this.roleId = proto_util.readULong(msdata);
                this.lvl = proto_util.readUByte(msdata);
            }
        }
    }
}
