/*
 * A message with code 1030 and no body; read consumes nothing.
 */
using System.IO;

namespace Proto {
    public class MapMoveMsg_4_6 : BaseProto {

        public MapMoveMsg_4_6() {

        }


        public static int getCode() { return 1030; }
        public void read(MemoryStream msdata) {
        }
    }
}
