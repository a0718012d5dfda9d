/*
 * Decodes a page of ranking data: byte page, byte pageSum, ushort myRank, then a counted sequence
 * of PCustomDataType.PCrossPvpDuelRank records, which that type's readLoop fills into list.
 * Without a hotfix bridge, the four reads run in this fixed order.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PvpDuelCrossRankMsg_36_13 : BaseProto
    {
        public byte page;
        public byte pageSum;
        public ushort myRank;
        public List<PCustomDataType.PCrossPvpDuelRank> list;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public PvpDuelCrossRankMsg_36_13()
        {
            // The list is created before the constructor hotfix, so readLoop always receives a
            // list.
            this.list = new List<PCustomDataType.PCrossPvpDuelRank>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9229 is 36 * 256 + 13.
            return 9229;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                // The three scalar reads must come before readLoop, because the records follow
                // them in the stream.
                this.page = proto_util.readUByte(msdata);
                this.pageSum = proto_util.readUByte(msdata);
                this.myRank = proto_util.readUShort(msdata);
                PCustomDataType.PCrossPvpDuelRank.readLoop(msdata, this.list);
            }
        }
    }
}
