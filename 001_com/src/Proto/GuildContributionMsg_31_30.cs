/*
 * Decodes one uint contribution value; the message code 7966 follows the 31 * 256 + 30 pattern of
 * the class suffix.
 */
using System.IO;

namespace Proto {
    public class GuildContributionMsg_31_30 : BaseProto {
        public uint contribution;

        public GuildContributionMsg_31_30() {
        }

        public static int getCode() {
            return 7966;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.contribution = proto_util.readUInt(msdata);
        }
    
    }
}
