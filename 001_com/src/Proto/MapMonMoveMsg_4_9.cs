/*
 * Decodes a uint id followed by three ushort fields: x, y and speed. Each read advances the
 * stream, so the order must match the encoded layout.
 */
using System.IO;

namespace Proto {
    public class MapMonMoveMsg_4_9 : BaseProto {
        public uint id;
        public ushort x;
        public ushort y;
        public ushort speed;

        public MapMonMoveMsg_4_9() {

        }


        public static int getCode() { return 1033; }
        public void read(MemoryStream msdata) {
            id = proto_util.readUInt(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
            speed = proto_util.readUShort(msdata);
        }
    }
}
