/*
 * Decodes three uint values, code, id and reward, in that fixed order, under message code 7960,
 * which is 31 * 256 + 24.
 */
using System.IO;

namespace Proto {
    public class GuildCallOffRentMsg_31_24 {
        public uint code;
        public uint id;
        public uint reward;

        public GuildCallOffRentMsg_31_24() {
        }

        public static int getCode() {
            return 7960;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUInt(msdata);
            this.id = proto_util.readUInt(msdata);
            this.reward = proto_util.readUInt(msdata);
        }
    
    }
}
