/*
 * Decodes a drop notice: a uint id, a uint monId, two ushort coordinates x and y, then a list of
 * PGoodsSimple records.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapSelfDropMsg_4_21 : BaseProto
    {
        public uint id;
        public uint monId;
        public ushort x;
        public ushort y;
        public List<PCustomDataType.PGoodsSimple> goods;

        public MapSelfDropMsg_4_21()
        {
            this.goods = new List<PCustomDataType.PGoodsSimple>();
        }

        public static int getCode()
        {
            return 1045;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.monId = proto_util.readUInt(msdata);
            this.x = proto_util.readUShort(msdata);
            this.y = proto_util.readUShort(msdata);
            // The goods list is read last, from wherever the four scalar reads left the stream,
            // into the list made in the constructor.
            PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
        }
    }
}
