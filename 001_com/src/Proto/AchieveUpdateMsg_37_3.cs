/*
 * Decodes an update made of two bytes (type and subtype), a uint n, and a counted list of uint
 * values into doList, read in that order when no hotfix bridge is set.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class AchieveUpdateMsg_37_3 : BaseProto
    {
        public byte type;
        public byte subtype;
        public uint n;
        public List<uint> doList;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public AchieveUpdateMsg_37_3()
        {
            // doList is created before the constructor hotfix runs and is later passed to
            // readLoopUInt, so it exists by the time read runs.
            this.doList = new List<uint>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9475 is 37 * 256 + 3.
            return 9475;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.type = proto_util.readUByte(msdata);
                this.subtype = proto_util.readUByte(msdata);
                this.n = proto_util.readUInt(msdata);
                proto_util.readLoopUInt(msdata, this.doList);
            }
        }
    }
}
