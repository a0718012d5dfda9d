/*
 * Decodes a ushort code followed by two bytes, opt and mopUpState, when no hotfix bridge is set.
 * getCode returns 9230, which is 36 * 256 + 14, unless its bridge supplies a value.
 */
using System.IO;

namespace Proto
{
    public class PvpDuelMopUpMsg_36_14 : BaseProto
    {
        public ushort code;
        public byte opt;
        public byte mopUpState;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public PvpDuelMopUpMsg_36_14()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            return 9230;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.code = proto_util.readUShort(msdata);
                // opt and mopUpState share a type, so their order here alone decides which byte
                // lands in which field.
                this.opt = proto_util.readUByte(msdata);
                this.mopUpState = proto_util.readUByte(msdata);
            }
        }
    }
}
