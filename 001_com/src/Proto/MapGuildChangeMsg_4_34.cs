/*
 * Decodes a role's guild data as a ulong roleId, a uint guildId, a string guildName and a byte
 * guildPosition, in that fixed order.
 */
using System.IO;

namespace Proto {
    public class MapGuildChangeMsg_4_34 : BaseProto {
        public ulong roleId;
        public uint guildId;
        public string guildName;
        public byte guildPosition;

        public MapGuildChangeMsg_4_34() {
            // guildName starts as an empty string rather than null until read assigns it.
            guildName = string.Empty;


        }


        public static int getCode() { return 1058; }
        public void read(MemoryStream msdata) {
            roleId = proto_util.readULong(msdata);
            guildId = proto_util.readUInt(msdata);
            guildName = proto_util.readString(msdata);
            guildPosition = proto_util.readUByte(msdata);
        }
    }
}
