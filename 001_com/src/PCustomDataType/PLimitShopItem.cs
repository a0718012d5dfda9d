/*
 * Serializes one shop slot as six fixed-width fields and reads or writes lists of slots behind a
 * 16-bit count. pos and moneyType are bytes and the rest are unsigned 32-bit values, with no
 * strings or lists. read and write share one field order, and any change must keep it the same in
 * both.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// One goods of a limited shop: its place, price, discounted price and the count left.
    /// </summary>
    [Serializable]
    public class PLimitShopItem : BaseProto
    {
        public byte pos;
        public uint goodsId;
        public uint count;
        public byte moneyType;
        public uint money;
        public uint discount;

        public void read(MemoryStream msdata)
        {
            // pos is a single byte, so slot positions go no higher than 255.
            pos = proto_util.readUByte(msdata);
            goodsId = proto_util.readUInt(msdata);
            count = proto_util.readUInt(msdata);
            moneyType = proto_util.readUByte(msdata);
            money = proto_util.readUInt(msdata);
            discount = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUInt(msdata, count);
            proto_util.writeUByte(msdata, moneyType);
            proto_util.writeUInt(msdata, money);
            proto_util.writeUInt(msdata, discount);
        }

        public static void readLoop(MemoryStream msdata, List<PLimitShopItem> p)
        {
            // writeLoop casts p.Count to short for this prefix. readLoop loops that many times and
            // adds each new item to the end of p.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PLimitShopItem v = new PLimitShopItem();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLimitShopItem> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PLimitShopItem v in p)
            {
                v.write(msdata);
            }
        }
    }
}
