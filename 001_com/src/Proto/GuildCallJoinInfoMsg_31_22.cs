/*
 * Decodes a byte remainTime then a uint fundCost; swapping the two reads would misalign every byte
 * after the first.
 */
using System.IO;

namespace Proto {
    public class GuildCallJoinInfoMsg_31_22 : BaseProto {
        public byte remainTime;
        public uint fundCost;

        public GuildCallJoinInfoMsg_31_22() {
        }

        public static int getCode() {
            // 7958 is 31 * 256 + 22.
            return 7958;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.remainTime = proto_util.readUByte(msdata);
            this.fundCost = proto_util.readUInt(msdata);
        }
    
    }
}
