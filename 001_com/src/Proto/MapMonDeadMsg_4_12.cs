/*
 * Decodes a fixed header of code, id, monId, dieType and an x, y position, followed by a list of
 * PGoodsSimple entries into goods.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapMonDeadMsg_4_12 : BaseProto {
        public ushort code;
        public uint id;
        public uint monId;
        public byte dieType;
        public ushort x;
        public ushort y;
        /// <summary>
        /// goods is created empty in the constructor, so PGoodsSimple.readLoop always receives a
        /// non-null list.
        /// </summary>
        public List<PCustomDataType.PGoodsSimple> goods;

        public MapMonDeadMsg_4_12() {
            goods = new List<PCustomDataType.PGoodsSimple>();

        }


        public static int getCode() { return 1036; }
        /// <summary>
        /// The order of these reads defines the byte layout. Moving any one of them shifts every
        /// later field and the goods list.
        /// </summary>
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            monId = proto_util.readUInt(msdata);
            dieType = proto_util.readUByte(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, goods);
        }
    }
}
