/*
 * Decodes a single ushort code field under message code 1072.
 */
using System.IO;

namespace Proto {
    public class MapFlyShoeMsg_4_48 : BaseProto {
        public ushort code;

        public MapFlyShoeMsg_4_48() {

        }


        /// <summary>
        /// 1072 is 4 * 256 + 48.
        /// </summary>
        public static int getCode() { return 1072; }
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
}
