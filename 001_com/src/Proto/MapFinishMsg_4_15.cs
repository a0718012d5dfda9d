/*
 * Decodes a single ushort code field, in the message identified by code 1039.
 */
using System.IO;

namespace Proto {
    public class MapFinishMsg_4_15 : BaseProto {
        public ushort code;

        public MapFinishMsg_4_15() {

        }


        public static int getCode() { return 1039; }
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
}
