/*
 * Has the same layout as MapFairySyncPathMsg_4_46, a ulong id followed by a PPath list, but under
 * code 1076.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapFightSpiritSyncPathMsg_4_52 : BaseProto {
        public ulong id;
        public List<PCustomDataType.PPath> paths;

        public MapFightSpiritSyncPathMsg_4_52() {
            paths = new List<PCustomDataType.PPath>();

        }


        /// <summary>
        /// 1076 is 4 * 256 + 52.
        /// </summary>
        public static int getCode() { return 1076; }
        public void read(MemoryStream msdata) {
            id = proto_util.readULong(msdata);
            PCustomDataType.PPath.readLoop(msdata, paths);
        }
    }
}
