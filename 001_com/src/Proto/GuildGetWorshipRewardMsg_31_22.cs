/*
 * Decodes a single uint code; unlike most neighbouring replies, the code here is read as a uint
 * rather than a ushort.
 */
using System.IO;

namespace Proto {
    public class GuildGetWorshipRewardMsg_31_22 {
        public uint code;

        public GuildGetWorshipRewardMsg_31_22() {
        }

        public static int getCode() {
            return 7958;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUInt(msdata);
        }
    
    }
}
