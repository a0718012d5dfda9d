/*
 * Decodes a ushort code followed by a byte remainTime; message code 7977 is 31 * 256 + 41,
 * matching the class suffix.
 */
using System.IO;

namespace Proto {
    public class GuildMailMsg_31_41 : BaseProto {
        public ushort code;
        public byte remainTime;

        public GuildMailMsg_31_41() {
        }

        public static int getCode() {
            return 7977;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
            this.remainTime = proto_util.readUByte(msdata);
        }
    
    }
}
