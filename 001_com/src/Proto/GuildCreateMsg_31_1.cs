/*
 * Decodes a ushort code followed by a uint guildId, in that order; the message code 7937 is 31 *
 * 256 + 1.
 */
using System.IO;

namespace Proto {
    public class GuildCreateMsg_31_1 : BaseProto {
        public ushort code;
        public uint guildId;

        public GuildCreateMsg_31_1() {
        }

        public static int getCode() {
            return 7937;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
            this.guildId = proto_util.readUInt(msdata);
        }
    
    }
}
