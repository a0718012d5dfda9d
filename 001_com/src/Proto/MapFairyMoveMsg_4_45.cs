/*
 * A message with code 1069 and no body; read leaves the stream where it was.
 */
using System.IO;

namespace Proto {
    public class MapFairyMoveMsg_4_45 : BaseProto {

        public MapFairyMoveMsg_4_45() {

        }


        public static int getCode() { return 1069; }
        public void read(MemoryStream msdata) {
        }
    }
}
