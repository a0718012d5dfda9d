/*
 * Decodes a uint id followed by a list of PItem entries into changeList.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapMonUpdateMsg_4_11 : BaseProto {
        public uint id;
        public List<PCustomDataType.PItem> changeList;

        public MapMonUpdateMsg_4_11() {
            changeList = new List<PCustomDataType.PItem>();

        }


        public static int getCode() { return 1035; }
        public void read(MemoryStream msdata) {
            // id is read before the list, so the PItem decoder starts right after it.
            id = proto_util.readUInt(msdata);
            PCustomDataType.PItem.readLoop(msdata, changeList);
        }
    }
}
