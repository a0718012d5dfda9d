/*
 * Decodes a uint id, a byte type and a uint value, in that order.
 */
using System.IO;

namespace Proto {
    public class MapMonHpChangeMsg_4_41 : BaseProto {
        public uint id;
        public byte type;
        public uint value;

        public MapMonHpChangeMsg_4_41() {

        }


        /// <summary>
        /// 1065 is 4 * 256 + 41.
        /// </summary>
        public static int getCode() { return 1065; }
        public void read(MemoryStream msdata) {
            id = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            value = proto_util.readUInt(msdata);
        }
    }
}
