/*
 * Decodes a list of 64-bit unsigned ids. Unlike the uint id lists of the other leave messages, it
 * uses readLoopULong.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapFairyLeaveMsg_4_44 : BaseProto {
        public List<ulong> ids;

        public MapFairyLeaveMsg_4_44() {
            ids = new List<ulong>();

        }


        public static int getCode() { return 1068; }
        public void read(MemoryStream msdata) {
            proto_util.readLoopULong(msdata, ids);
        }
    }
}
