/*
 * Decodes two uint values, devotion then totalDevotion; since both have the same type, swapping
 * the reads would not fail but would exchange the values.
 */
using System.IO;

namespace Proto {
    public class GuildDevotionInfoMsg_31_38 : BaseProto {
        public uint devotion;
        public uint totalDevotion;

        public GuildDevotionInfoMsg_31_38() {
        }

        public static int getCode() {
            return 7974;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.devotion = proto_util.readUInt(msdata);
            this.totalDevotion = proto_util.readUInt(msdata);
        }
    
    }
}
