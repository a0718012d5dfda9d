/*
 * Decodes a message whose body is a counted sequence of PCustomDataType.PAchieve records into
 * list. Each of the constructor, getCode and read first checks its own static XLua.DelegateBridge;
 * when that bridge is set, it handles the whole call instead of the built-in logic.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class AchieveAchieveMsg_37_1 : BaseProto
    {
        public List<PCustomDataType.PAchieve> list;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public AchieveAchieveMsg_37_1()
        {
            // The list is created before the constructor hotfix runs, so both a hotfix and read
            // receive a list that is not null.
            this.list = new List<PCustomDataType.PAchieve>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9473 is 37 * 256 + 1, the same pair of numbers as the class suffix.
            return 9473;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
                PCustomDataType.PAchieve.readLoop(msdata, this.list);
        }
    }
}
