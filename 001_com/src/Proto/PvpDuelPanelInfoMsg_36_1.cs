/*
 * Decodes a panel message: uint score, ushort myRank, ushort fightRank, then a counted sequence of
 * PCustomDataType.PPvpDuelRank records that this type's readLoop places in list. The list is
 * created in the constructor ahead of any constructor hotfix, and read runs the built-in decoding
 * only when no read bridge is set.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PvpDuelPanelInfoMsg_36_1 : BaseProto
    {
        public uint score;
        public ushort myRank;
        public ushort fightRank;
        public List<PCustomDataType.PPvpDuelRank> list;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public PvpDuelPanelInfoMsg_36_1()
        {
            this.list = new List<PCustomDataType.PPvpDuelRank>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9217 is 36 * 256 + 1.
            return 9217;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.score = proto_util.readUInt(msdata);
                // myRank and fightRank are both ushort, so swapping these lines would exchange
                // them without any error.
                this.myRank = proto_util.readUShort(msdata);
                this.fightRank = proto_util.readUShort(msdata);
                PCustomDataType.PPvpDuelRank.readLoop(msdata, this.list);
            }
        }
    }
}
