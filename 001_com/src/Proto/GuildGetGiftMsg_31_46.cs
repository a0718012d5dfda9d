/*
 * Decodes a ushort code and a one-byte count, then lets PGoodsSimple.readLoop fill the gift list
 * created in the constructor.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class GuildGetGiftMsg_31_46 : BaseProto {
        public ushort code;
        public byte count;
        public List<PCustomDataType.PGoodsSimple> gift;

        public GuildGetGiftMsg_31_46() {
            // Created up front because read passes this list to readLoop to be filled.
            this.gift = new List<PCustomDataType.PGoodsSimple>();
        }

        public static int getCode() {
            return 7982;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
            this.count = proto_util.readUByte(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, this.gift);
        }
    
    }
}
