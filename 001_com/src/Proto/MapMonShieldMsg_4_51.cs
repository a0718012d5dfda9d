/*
 * Decodes a message body that holds only a list of PMonShield entries, which PMonShield.readLoop
 * fills into list.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapMonShieldMsg_4_51 : BaseProto {
        public List<PCustomDataType.PMonShield> list;

        public MapMonShieldMsg_4_51() {
            list = new List<PCustomDataType.PMonShield>();

        }


        public static int getCode() { return 1075; }
        public void read(MemoryStream msdata) {
            PCustomDataType.PMonShield.readLoop(msdata, list);
        }
    }
}
