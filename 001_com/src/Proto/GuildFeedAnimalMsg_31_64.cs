/*
 * Decodes a single ushort code, registered under message code 8000, which is 31 * 256 + 64.
 */
using System.IO;

namespace Proto {
    public class GuildFeedAnimalMsg_31_64 : BaseProto {
        public ushort code;

        public GuildFeedAnimalMsg_31_64() {
        }

        public static int getCode() {
            return 8000;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
        }
    
    }
}
