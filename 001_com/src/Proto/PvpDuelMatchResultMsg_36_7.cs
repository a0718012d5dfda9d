/*
 * Decodes a match reply in stream order: ushort code, byte group, ulong otherId, byte job and a
 * string name. A set hotfix bridge replaces the constructor, getCode or read.
 */
using System.IO;

namespace Proto
{
    public class PvpDuelMatchResultMsg_36_7 : BaseProto
    {
        public ushort code;
        public byte group;
        public ulong otherId;
        public byte job;
        public string name;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public PvpDuelMatchResultMsg_36_7()
        {
            // name starts as string.Empty, so it is not null before read runs.
            this.name = string.Empty;
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9223 is 36 * 256 + 7.
            return 9223;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.code = proto_util.readUShort(msdata);
                this.group = proto_util.readUByte(msdata);
                this.otherId = proto_util.readULong(msdata);
                this.job = proto_util.readUByte(msdata);
                // The string is read last; any field inserted before it in the stream must be read
                // before this line.
                this.name = proto_util.readString(msdata);
            }
        }
    }
}
