/*
 * Decodes a list of PMapMon entries into mons, guarded by the same checksum test as
 * MapMonAdpatRatioMsg_4_16.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapMonEnterMsg_4_7 : BaseProto {
        public List<PCustomDataType.PMapMon> mons;

        public MapMonEnterMsg_4_7() {
            mons = new List<PCustomDataType.PMapMon>();

        }


        public static int getCode() { return 1031; }
        public void read(MemoryStream msdata) {
            // If the checksum fails, nothing is decoded and mons stays as it was.
            if (!proto_util.IsChecksumValid(msdata)) {
                return;
            }
            PCustomDataType.PMapMon.readLoop(msdata, mons);
        }
    }
}
