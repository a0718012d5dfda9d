/*
 * Decodes a two-field reply, a ushort code followed by a uint fund, read in that order so each
 * value lands at its place in the stream.
 */
using System.IO;

namespace Proto {
    public class GuildBuyFundMsg_31_60 : BaseProto {
        public ushort code;
        public uint fund;

        public GuildBuyFundMsg_31_60() {
        }

        public static int getCode() {
            return 7996;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
            this.fund = proto_util.readUInt(msdata);
        }
    
    }
}
