/*
 * Decodes a single ushort code; 8002 is 31 * 256 + 66, matching the class suffix.
 */
using System.IO;

namespace Proto {
    public class GuildChangeNameMsg_31_66 : BaseProto {
        public ushort code;

        public GuildChangeNameMsg_31_66() {
        }

        public static int getCode() {
            return 8002;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
        }
    
    }
}
