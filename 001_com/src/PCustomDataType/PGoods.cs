/*
 * Encodes and decodes one goods item as fourteen fixed fields followed by two nested lists,
 * equipment entries then star-soul entries, each with its own count. Lists of goods go behind a
 * signed 16-bit count. DeepCopy reuses the same read and write, so a field added to one must be
 * added to the other in the same position. Otherwise both copies and stream data come out wrong.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A goods item (bag, warehouse, equipment, auction): the fields the code uses, ids and times as u32,
    /// small values as u8, the equipment and star-soul parts as lists.
    /// </summary>
    [Serializable]
    public partial class PGoods : BaseProto
    {
        public uint id;
        public uint goodsId;
        public ushort pos;
        public uint count;
        public byte bind;
        public byte star;
        public byte prefix;
        public uint expire;
        public uint durability;
        public uint durabilityTime;
        /// <summary>
        /// Starts empty so that writing a new item sends a string instead of null.
        /// </summary>
        public string durabilityName = string.Empty;
        public byte imprintLvl;
        public uint praise;
        public uint auctionTime;
        public List<PEquip> equip = new List<PEquip>();
        public List<PStarSoul> starSoul = new List<PStarSoul>();

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            goodsId = proto_util.readUInt(msdata);
            pos = proto_util.readUShort(msdata);
            count = proto_util.readUInt(msdata);
            bind = proto_util.readUByte(msdata);
            star = proto_util.readUByte(msdata);
            prefix = proto_util.readUByte(msdata);
            expire = proto_util.readUInt(msdata);
            durability = proto_util.readUInt(msdata);
            durabilityTime = proto_util.readUInt(msdata);
            // The name is the only string among the fixed fields; everything after it is found
            // only if readString consumes exactly the bytes writeString wrote.
            durabilityName = proto_util.readString(msdata);
            imprintLvl = proto_util.readUByte(msdata);
            praise = proto_util.readUInt(msdata);
            auctionTime = proto_util.readUInt(msdata);
            // The nested lists are appended into the field lists, so read on an already filled
            // instance adds to them rather than replacing them.
            PEquip.readLoop(msdata, equip);
            PStarSoul.readLoop(msdata, starSoul);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUShort(msdata, pos);
            proto_util.writeUInt(msdata, count);
            proto_util.writeUByte(msdata, bind);
            proto_util.writeUByte(msdata, star);
            proto_util.writeUByte(msdata, prefix);
            proto_util.writeUInt(msdata, expire);
            proto_util.writeUInt(msdata, durability);
            proto_util.writeUInt(msdata, durabilityTime);
            proto_util.writeString(msdata, durabilityName);
            proto_util.writeUByte(msdata, imprintLvl);
            proto_util.writeUInt(msdata, praise);
            proto_util.writeUInt(msdata, auctionTime);
            PEquip.writeLoop(msdata, equip);
            PStarSoul.writeLoop(msdata, starSoul);
        }

        public static void readLoop(MemoryStream msdata, List<PGoods> p)
        {
            // Each item reads its own nested equip and starSoul counts before the next item
            // starts.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGoods v = new PGoods();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGoods> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PGoods v in p)
            {
                v.write(msdata);
            }
        }

        /// <summary>
        /// The copy gets new equip and starSoul lists built by read, so changes to them do not
        /// reach the source; the stream must be rewound to 0 before reading.
        /// </summary>
        public PGoods DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0;
            PGoods ret = new PGoods();
            ret.read(stream);
            return ret;
        }
    }
}
