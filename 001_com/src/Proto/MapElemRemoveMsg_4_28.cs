/*
 * Decodes two fixed fields, a ushort code and then a uint id. read must take them in that order
 * because each read consumes the stream in sequence.
 */
using System.IO;

namespace Proto {
    public class MapElemRemoveMsg_4_28 : BaseProto {
        public ushort code;
        public uint id;

        public MapElemRemoveMsg_4_28() {

        }


        public static int getCode() { return 1052; }
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    }
}
