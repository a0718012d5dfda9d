/*
 * Decodes a single unsigned byte into num, so its value lies between 0 and 255.
 */
using System.IO;

namespace Proto {
    public class MapFlyShoeFreeCountMsg_4_49 : BaseProto {
        public byte num;

        public MapFlyShoeFreeCountMsg_4_49() {

        }


        public static int getCode() { return 1073; }
        public void read(MemoryStream msdata) {
            num = proto_util.readUByte(msdata);
        }
    }
}
