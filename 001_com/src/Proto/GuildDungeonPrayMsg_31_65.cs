/*
 * Decodes a single ushort count; message code 8001 is 31 * 256 + 65, in line with the class
 * suffix.
 */
using System.IO;

namespace Proto {
    public class GuildDungeonPrayMsg_31_65 : BaseProto {
        public ushort count;

        public GuildDungeonPrayMsg_31_65() {
        }

        public static int getCode() {
            return 8001;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.count = proto_util.readUShort(msdata);
        }
    
    }
}
