/*
 * A message with code 1027 and no body; read consumes nothing from the stream.
 */
using System.IO;

namespace Proto {
    public class MapEnterConfirmMsg_4_3 : BaseProto {

        public MapEnterConfirmMsg_4_3() {

        }


        public static int getCode() { return 1027; }
        public void read(MemoryStream msdata) {
        }
    }
}
