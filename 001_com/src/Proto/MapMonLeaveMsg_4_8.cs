/*
 * Decodes a message body that holds only a list of uint ids, filled by proto_util.readLoopUInt.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapMonLeaveMsg_4_8 : BaseProto {
        public List<uint> ids;

        public MapMonLeaveMsg_4_8() {
            ids = new List<uint>();

        }


        public static int getCode() { return 1032; }
        public void read(MemoryStream msdata) {
            proto_util.readLoopUInt(msdata, ids);
        }
    }
}
