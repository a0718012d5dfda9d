/*
 * Decodes a ushort code, a ulong roleId and a one-byte pos, in that order; the read sequence must
 * match the sender's layout byte for byte.
 */
using System.IO;

namespace Proto {
    public class GuildDealMsg_31_3 : BaseProto {
        public ushort code;
        public ulong roleId;
        public byte pos;

        public GuildDealMsg_31_3() {
        }

        public static int getCode() {
            return 7939;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
            this.roleId = proto_util.readULong(msdata);
            this.pos = proto_util.readUByte(msdata);
        }
    
    }
}
