/*
 * Decodes a ushort code followed by a uint id, or lets a set hotfix bridge handle the constructor,
 * getCode or read instead.
 */
using System.IO;

namespace Proto
{
    public class TrumpAddExpMsg_38_11
    {
        public ushort code;
        public uint id;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpAddExpMsg_38_11()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9739 is 38 * 256 + 11.
            return 9739;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                // id is a uint here, unlike the ushort id in AchieveGetRewardMsg_37_2, so it is
                // read with readUInt rather than readUShort.
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUInt(msdata);
            }
        }
    }
}
