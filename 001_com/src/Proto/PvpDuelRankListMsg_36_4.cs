/*
 * Decodes a counted sequence of PCustomDataType.PPvpDuelRank records into list, with no other
 * fields; PvpDuelPanelInfoMsg_36_1 reads the same record type after three scalars.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PvpDuelRankListMsg_36_4 : BaseProto
    {
        public List<PCustomDataType.PPvpDuelRank> list;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public PvpDuelRankListMsg_36_4()
        {
            // The list is created before the constructor hotfix, so readLoop never gets a null
            // list.
            this.list = new List<PCustomDataType.PPvpDuelRank>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9220 is 36 * 256 + 4.
            return 9220;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
                PCustomDataType.PPvpDuelRank.readLoop(msdata, this.list);
        }
    }
}
