/*
 * Decodes a reply made of a ushort code followed by a counted list of ushort values. With no
 * hotfix bridge set, read takes these from the stream in that fixed order; with a bridge set, the
 * bridge does all the reading.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class AchieveBatchGetRewardMsg_37_4 : BaseProto
    {
        public ushort code;
        public List<ushort> list;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public AchieveBatchGetRewardMsg_37_4()
        {
            this.list = new List<ushort>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9476 is 37 * 256 + 4.
            return 9476;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                // code must be read before the list, because both come from the same stream in
                // sequence.
                this.code = proto_util.readUShort(msdata);
                proto_util.readLoopUShort(msdata, this.list);
            }
        }
    }
}
