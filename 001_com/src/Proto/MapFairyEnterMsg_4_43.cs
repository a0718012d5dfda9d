/*
 * Decodes a message body that holds only a list of PMapFairy entries, which PMapFairy.readLoop
 * fills into list.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapFairyEnterMsg_4_43 : BaseProto {
        public List<PCustomDataType.PMapFairy> list;

        public MapFairyEnterMsg_4_43() {
            list = new List<PCustomDataType.PMapFairy>();

        }


        public static int getCode() { return 1067; }
        public void read(MemoryStream msdata) {
            PCustomDataType.PMapFairy.readLoop(msdata, list);
        }
    }
}
