/*
 * Carries no fields: with no hotfix bridge, read takes nothing from the stream, and only getCode
 * supplies information, 9232, which is 36 * 256 + 16.
 */
using System.IO;

namespace Proto
{
    public class PvpDuelPkRobotResultMsg_36_16 : BaseProto
    {
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public PvpDuelPkRobotResultMsg_36_16()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            return 9232;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            // Without a bridge, this method does nothing and the stream position stays where the
            // caller left it.
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
        }
    }
}
