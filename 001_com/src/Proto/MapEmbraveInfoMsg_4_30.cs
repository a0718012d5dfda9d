/*
 * Decodes a uint mapId followed by a list of PMapEmbrave entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapEmbraveInfoMsg_4_30 : BaseProto {
        public uint mapId;
        public List<PCustomDataType.PMapEmbrave> list;

        public MapEmbraveInfoMsg_4_30() {
            list = new List<PCustomDataType.PMapEmbrave>();

        }


        public static int getCode() { return 1054; }
        /// <summary>
        /// mapId is read first, so the list decoder starts where readUInt left the stream.
        /// </summary>
        public void read(MemoryStream msdata) {
            mapId = proto_util.readUInt(msdata);
            PCustomDataType.PMapEmbrave.readLoop(msdata, list);
        }
    }
}
