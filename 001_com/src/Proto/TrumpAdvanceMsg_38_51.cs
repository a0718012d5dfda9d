/*
 * Decodes, in this order, a ushort code, a byte lvl and three uint values: bless, blessExpire and
 * blessCount. A set hotfix bridge replaces the constructor, getCode or read.
 */
using System.IO;

namespace Proto
{
    public class TrumpAdvanceMsg_38_51
    {
        public ushort code;
        public byte lvl;
        public uint bless;
        public uint blessExpire;
        public uint blessCount;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpAdvanceMsg_38_51()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9779 is 38 * 256 + 51.
            return 9779;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.lvl = proto_util.readUByte(msdata);
                this.bless = proto_util.readUInt(msdata);
                // blessExpire is read before blessCount here, the reverse of their order in the
                // TrumpAdvanceInfo messages, so these two lines must keep this order.
                this.blessExpire = proto_util.readUInt(msdata);
                this.blessCount = proto_util.readUInt(msdata);
            }
        }
    }
}
