/*
 * Decodes a ushort code followed by a uint guildId, the same layout as GuildCreateMsg_31_1 but
 * under message code 7938, which is 31 * 256 + 2.
 */
using System.IO;

namespace Proto {
    public class GuildDisbandMsg_31_2 : BaseProto {
        public ushort code;
        public uint guildId;

        public GuildDisbandMsg_31_2() {
        }

        public static int getCode() {
            return 7938;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
            this.guildId = proto_util.readUInt(msdata);
        }
    
    }
}
