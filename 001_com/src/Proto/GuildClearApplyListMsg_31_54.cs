/*
 * Decodes one ushort code from the stream; its message code 7990 is 31 * 256 + 54.
 */
using System.IO;

namespace Proto {
    public class GuildClearApplyListMsg_31_54 : BaseProto {
        public ushort code;

        public GuildClearApplyListMsg_31_54() {
        }

        public static int getCode() {
            return 7990;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
        }
    
    }
}
