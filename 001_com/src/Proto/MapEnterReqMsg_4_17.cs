/*
 * Decodes a uint map id and then a ushort x and y position, read in that order.
 */
using System.IO;

namespace Proto {
    public class MapEnterReqMsg_4_17 : BaseProto {
        public uint mapid;
        public ushort x;
        public ushort y;

        public MapEnterReqMsg_4_17() {

        }


        /// <summary>
        /// 1041 is 4 * 256 + 17, matching the 4_17 suffix.
        /// </summary>
        public static int getCode() { return 1041; }
        public void read(MemoryStream msdata) {
            mapid = proto_util.readUInt(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
        }
    }
}
