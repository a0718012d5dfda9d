/*
 * Decodes a ushort code, then a list of PTreasureBagDraw entries, then a trailing byte count, in
 * that order.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TreasureBagDrawMsg_120_4 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public List<PCustomDataType.PTreasureBagDraw> list;
        /// <summary>
        /// 抽取数量
        /// </summary>
        public byte count;

        public TreasureBagDrawMsg_120_4()
        {
            list = new List<PCustomDataType.PTreasureBagDraw>();
        }

        public static int getCode()
        {
            return 0x7804;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // The list sits between code and count in the stream, so count can be read only after
            // readLoop has consumed every list entry.
            PCustomDataType.PTreasureBagDraw.readLoop(msdata, list);
            count = proto_util.readUByte(msdata);
        }
    }
}
