/*
 * Decodes a ulong id followed by a list of PMapLove entries into loveInfo.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapLoveUpdateMsg_4_40 : BaseProto {
        public ulong id;
        public List<PCustomDataType.PMapLove> loveInfo;

        public MapLoveUpdateMsg_4_40() {
            loveInfo = new List<PCustomDataType.PMapLove>();

        }


        /// <summary>
        /// 1064 is 4 * 256 + 40.
        /// </summary>
        public static int getCode() { return 1064; }
        public void read(MemoryStream msdata) {
            id = proto_util.readULong(msdata);
            PCustomDataType.PMapLove.readLoop(msdata, loveInfo);
        }
    }
}
