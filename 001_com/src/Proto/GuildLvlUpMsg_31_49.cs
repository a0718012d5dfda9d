/*
 * Decodes a ushort code followed by a one-byte newLvl, so the level carried here ranges from 0 to
 * 255.
 */
using System.IO;

namespace Proto {
    public class GuildLvlUpMsg_31_49 : BaseProto {
        public ushort code;
        public byte newLvl;

        public GuildLvlUpMsg_31_49() {
        }

        public static int getCode() {
            return 7985;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
            this.newLvl = proto_util.readUByte(msdata);
        }
    
    }
}
