/*
 * Decodes a ulong id followed by a list of PPath entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapFairySyncPathMsg_4_46 : BaseProto {
        public ulong id;
        public List<PCustomDataType.PPath> paths;

        public MapFairySyncPathMsg_4_46() {
            paths = new List<PCustomDataType.PPath>();

        }


        public static int getCode() { return 1070; }
        /// <summary>
        /// id comes first, and PPath.readLoop then decodes from where readULong stopped.
        /// </summary>
        public void read(MemoryStream msdata) {
            id = proto_util.readULong(msdata);
            PCustomDataType.PPath.readLoop(msdata, paths);
        }
    }
}
