/*
 * Decodes a message body that holds only a list of unsigned 32-bit ids, which
 * proto_util.readLoopUInt fills into ids.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapElemLeaveMsg_4_27 : BaseProto {
        public List<uint> ids;

        public MapElemLeaveMsg_4_27() {
            ids = new List<uint>();

        }


        public static int getCode() { return 1051; }
        public void read(MemoryStream msdata) {
            proto_util.readLoopUInt(msdata, ids);
        }
    }
}
