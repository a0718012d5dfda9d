/*
 * Decodes a bool canGet followed by the bytes count and countMax; moving the bool read would shift
 * the other two values.
 */
using System.IO;

namespace Proto {
    public class GuildGiftInfoMsg_31_45 {
        public bool canGet;
        public byte count;
        public byte countMax;

        public GuildGiftInfoMsg_31_45() {
        }

        public static int getCode() {
            return 7981;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.canGet = proto_util.readBool(msdata);
            this.count = proto_util.readUByte(msdata);
            this.countMax = proto_util.readUByte(msdata);
        }
    
    }
}
