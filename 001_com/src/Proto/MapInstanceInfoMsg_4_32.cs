/*
 * Decodes a uint myInstance followed by a list of uint values into instanceList.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapInstanceInfoMsg_4_32 : BaseProto {
        public uint myInstance;
        public List<uint> instanceList;

        public MapInstanceInfoMsg_4_32() {
            instanceList = new List<uint>();

        }


        public static int getCode() { return 1056; }
        public void read(MemoryStream msdata) {
            myInstance = proto_util.readUInt(msdata);
            // The list is read after myInstance, starting from the position readUInt left.
            proto_util.readLoopUInt(msdata, instanceList);
        }
    }
}
