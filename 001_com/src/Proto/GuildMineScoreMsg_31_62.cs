/*
 * Decodes one uint score; message code 7998 is 31 * 256 + 62, following the class suffix.
 */
using System.IO;

namespace Proto {
    public class GuildMineScoreMsg_31_62 : BaseProto {
        public uint score;

        public GuildMineScoreMsg_31_62() {
        }

        public static int getCode() {
            return 7998;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.score = proto_util.readUInt(msdata);
        }
    
    }
}
