/*
 * Decodes a ushort code followed by a uint time, in that order, when no hotfix bridge is set.
 */
using System.IO;

namespace Proto
{
    public class PvpDuelStartFightMsg_36_11 : BaseProto
    {
        public ushort code;
        public uint time;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public PvpDuelStartFightMsg_36_11()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9227 is 36 * 256 + 11.
            return 9227;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                // code is read first, and the uint time follows directly after it in the stream.
                this.code = proto_util.readUShort(msdata);
                this.time = proto_util.readUInt(msdata);
            }
        }
    }
}
