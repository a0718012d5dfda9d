/*
 * Describes one exchange entry: an id, a name, timing and goods fields, and a list of PGoodsSimple
 * costs, read and written to a MemoryStream in declaration order. The string is the only scalar of
 * variable length, and its framing is handled by proto_util.readString and writeString, so every
 * field after it depends on those two staying matched. Lists of entries are framed by readLoop and
 * writeLoop with a short count.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    [Serializable]
    public class PExchange : Proto.BaseProto
    {
        public ushort id;
        public string name;
        public uint countdown;
        public uint goodsId;
        public ushort num;
        public byte type;
        public ushort sum;
        public ushort count;
        public List<PGoodsSimple> costList;

        public PExchange()
        {
            // name starts as an empty string and costList as an empty list, so a newly built
            // instance never holds null in either field.
            name = string.Empty;
            costList = new List<PGoodsSimple>();
        }

        public void read(MemoryStream msdata)
        {
            id = Proto.proto_util.readUShort(msdata);
            name = Proto.proto_util.readString(msdata);
            countdown = Proto.proto_util.readUInt(msdata);
            goodsId = Proto.proto_util.readUInt(msdata);
            num = Proto.proto_util.readUShort(msdata);
            type = Proto.proto_util.readUByte(msdata);
            sum = Proto.proto_util.readUShort(msdata);
            count = Proto.proto_util.readUShort(msdata);
            // costList is the last field, so entries left in it from an earlier read stay ahead of
            // the new ones; DeepCopy avoids this by reading into a new PExchange.
            PGoodsSimple.readLoop(msdata, this.costList);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUShort(msdata, id);
            Proto.proto_util.writeString(msdata, name);
            Proto.proto_util.writeUInt(msdata, countdown);
            Proto.proto_util.writeUInt(msdata, goodsId);
            Proto.proto_util.writeUShort(msdata, num);
            Proto.proto_util.writeUByte(msdata, type);
            Proto.proto_util.writeUShort(msdata, sum);
            Proto.proto_util.writeUShort(msdata, count);
            PGoodsSimple.writeLoop(msdata, this.costList);
        }

        public static void readLoop(MemoryStream msdata, List<PExchange> p)
        {
            int size = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < size; ++i)
            {
                PExchange v = new PExchange();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PExchange> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PExchange v in p)
            {
                v.write(msdata);
            }
        }

        public PExchange ShallowCopy()
        {
            return (PExchange)this.MemberwiseClone();
        }

        public PExchange DeepCopy()
        {
            MemoryStream tmpStream = new MemoryStream();
            write(tmpStream);
            tmpStream.Position = 0;
            PExchange v = new PExchange();
            v.read(tmpStream);
            return v;
        }
    }
}
