/*
 * Decodes a guild's id and name, reading the uint id before the string name.
 */
using System.IO;

namespace Proto {
    public class GuildChangeInfoMsg_31_16 {
        public uint guildId;
        public string guildName;

        public GuildChangeInfoMsg_31_16() {
            // Starts empty so guildName is not null before read fills it.
            this.guildName = string.Empty;
        }

        public static int getCode() {
            return 7952;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.guildId = proto_util.readUInt(msdata);
            this.guildName = proto_util.readString(msdata);
        }
    
    }
}
