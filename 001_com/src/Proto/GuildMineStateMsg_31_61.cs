/*
 * Decodes a one-byte state followed by a uint restTime, in that order; message code 7997 is 31 *
 * 256 + 61.
 */
using System.IO;

namespace Proto {
    public class GuildMineStateMsg_31_61 : BaseProto {
        public byte state;
        public uint restTime;

        public GuildMineStateMsg_31_61() {
        }

        public static int getCode() {
            return 7997;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.state = proto_util.readUByte(msdata);
            this.restTime = proto_util.readUInt(msdata);
        }
    
    }
}
