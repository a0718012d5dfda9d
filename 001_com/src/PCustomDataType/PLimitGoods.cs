/*
 * Reads and writes one limited-sale goods record as a flat sequence of fields on a MemoryStream,
 * and reads or writes whole lists of such records behind a short count. read and write walk the
 * fields in exactly the same order and with the same widths, so any field added, removed or
 * retyped must change in both methods at the same place. The nested items list is handed to
 * PGoodsSimple's own loop methods and is the last part of the record.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// Goods sold with a limit (mall, shops).
    /// </summary>
    [Serializable]
    public class PLimitGoods : BaseProto
    {
        public uint id;
        public string name = string.Empty;
        public string describe = string.Empty;
        public byte subType;
        public byte saleType;
        public byte moneyType;
        public uint price;
        public uint value;
        public uint count;
        public uint sum;
        public byte vipLimit;
        public uint giveMax;
        public ushort order;
        public byte effect;
        public byte tag;
        public byte is_close;
        public uint startTime;
        public uint endTime;
        public List<PGoodsSimple> items = new List<PGoodsSimple>();

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            name = proto_util.readString(msdata);
            describe = proto_util.readString(msdata);
            subType = proto_util.readUByte(msdata);
            saleType = proto_util.readUByte(msdata);
            moneyType = proto_util.readUByte(msdata);
            price = proto_util.readUInt(msdata);
            value = proto_util.readUInt(msdata);
            count = proto_util.readUInt(msdata);
            sum = proto_util.readUInt(msdata);
            vipLimit = proto_util.readUByte(msdata);
            giveMax = proto_util.readUInt(msdata);
            order = proto_util.readUShort(msdata);
            effect = proto_util.readUByte(msdata);
            tag = proto_util.readUByte(msdata);
            is_close = proto_util.readUByte(msdata);
            startTime = proto_util.readUInt(msdata);
            endTime = proto_util.readUInt(msdata);
            // Because items comes last, whatever follows this record in the stream starts right
            // after its final item.
            PGoodsSimple.readLoop(msdata, items);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeString(msdata, describe);
            proto_util.writeUByte(msdata, subType);
            proto_util.writeUByte(msdata, saleType);
            proto_util.writeUByte(msdata, moneyType);
            proto_util.writeUInt(msdata, price);
            proto_util.writeUInt(msdata, value);
            proto_util.writeUInt(msdata, count);
            proto_util.writeUInt(msdata, sum);
            proto_util.writeUByte(msdata, vipLimit);
            proto_util.writeUInt(msdata, giveMax);
            proto_util.writeUShort(msdata, order);
            proto_util.writeUByte(msdata, effect);
            proto_util.writeUByte(msdata, tag);
            proto_util.writeUByte(msdata, is_close);
            proto_util.writeUInt(msdata, startTime);
            proto_util.writeUInt(msdata, endTime);
            PGoodsSimple.writeLoop(msdata, items);
        }

        public static void readLoop(MemoryStream msdata, List<PLimitGoods> p)
        {
            // The count is a signed 16-bit prefix, and a count of zero or below runs no
            // iterations. Each new record is appended after whatever p already holds, so p is not
            // cleared first.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PLimitGoods v = new PLimitGoods();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLimitGoods> p)
        {
            // The count goes out as a short ahead of the records, matching the prefix readLoop
            // expects. Every record in p is then written in list order.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PLimitGoods v in p)
            {
                v.write(msdata);
            }
        }
    }
}
