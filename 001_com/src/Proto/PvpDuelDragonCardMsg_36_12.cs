/*
 * Decodes one uint, dragonCard, unless a hotfix bridge takes over; getCode returns 9228, which is
 * 36 * 256 + 12.
 */
using System.IO;

namespace Proto
{
    public class PvpDuelDragonCardMsg_36_12 : BaseProto
    {
        public uint dragonCard;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public PvpDuelDragonCardMsg_36_12()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            return 9228;
        }

        public void read(MemoryStream msdata)
        {
            // The bridge is copied to a local once, so the null check and the call use the same
            // value.
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
                this.dragonCard = proto_util.readUInt(msdata);
        }
    }
}
