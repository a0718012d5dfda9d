/*
 * Decodes a message body that holds only a list of PMonument entries, which PMonument.readLoop
 * fills into list.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapMonumentInfoMsg_4_35 : BaseProto {
        public List<PCustomDataType.PMonument> list;

        public MapMonumentInfoMsg_4_35() {
            list = new List<PCustomDataType.PMonument>();

        }


        public static int getCode() { return 1059; }
        public void read(MemoryStream msdata) {
            PCustomDataType.PMonument.readLoop(msdata, list);
        }
    }
}
