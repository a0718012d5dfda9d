/*
 * Decodes one uint, point, from the stream; getCode gives 9482, which is 37 * 256 + 10, unless a
 * hotfix bridge supplies another value.
 */
using System.IO;

namespace Proto
{
    public class AchievePointMsg_37_10 : BaseProto
    {
        public uint point;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public AchievePointMsg_37_10()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            return 9482;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            // When the bridge is set, the built-in read of point is skipped entirely.
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
                this.point = proto_util.readUInt(msdata);
        }
    }
}
