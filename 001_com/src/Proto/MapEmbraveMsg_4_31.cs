/*
 * Decodes a ushort code, a mapId and then a list of PMapEmbrave entries. This is the same tail as
 * MapEmbraveInfoMsg_4_30 with a leading code field.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapEmbraveMsg_4_31 : BaseProto {
        public ushort code;
        public uint mapId;
        public List<PCustomDataType.PMapEmbrave> list;

        public MapEmbraveMsg_4_31() {
            list = new List<PCustomDataType.PMapEmbrave>();

        }


        /// <summary>
        /// 1055 is 4 * 256 + 31.
        /// </summary>
        public static int getCode() { return 1055; }
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
            mapId = proto_util.readUInt(msdata);
            PCustomDataType.PMapEmbrave.readLoop(msdata, list);
        }
    }
}
