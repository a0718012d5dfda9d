/*
 * Holds one stored item (its id, goods id, bind state, auction count and auction price) and
 * encodes it through proto_util. read must consume the five fields in the order write produced
 * them, because nothing in the stream marks where one field ends and the next begins. The static
 * loop methods frame a list with a short count. DeepCopy builds its copy by writing to a fresh
 * stream and reading it back.
 */
using System;
using System.Collections.Generic;
using Proto;

// < <GenerateNetProtocol>
namespace PCustomDataType
{

    /// <summary>
    /// 背包物品
    /// </summary>
    [Serializable]
    public class PGuildItem : BaseProto
    {
        /// <summary>
        /// 背包中的id
        /// </summary>
        public uint id;

        /// <summary>
        /// 物品id
        /// </summary>
        public uint goodsId;

        /// <summary>
        /// 绑定状态
        /// </summary>
        public byte bind;

        /// <summary>
        /// 拍卖次数
        /// </summary>
        public byte auctionNum;

        /// <summary>
        /// 拍卖价格
        /// </summary>
        public uint auctionPrice;

        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            goodsId = proto_util.readUInt(msdata);
            bind = proto_util.readUByte(msdata);
            auctionNum = proto_util.readUByte(msdata);
            auctionPrice = proto_util.readUInt(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUByte(msdata, bind);
            proto_util.writeUByte(msdata, auctionNum);
            proto_util.writeUInt(msdata, auctionPrice);
        }

        /// <summary>
        /// p may already hold items; new ones are added after them, and a negative count read from
        /// the stream adds nothing.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, List<PGuildItem> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGuildItem v = new PGuildItem();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildItem> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PGuildItem v in p)
            {
                v.write(msdata);
            }
        }

        public PGuildItem()
        {
        }

        /// <summary>
        /// Cheaper than DeepCopy, which allocates a stream; both give a copy whose value-type
        /// fields can change without touching this object.
        /// </summary>
        public PGuildItem ShallowCopy()
        {
            return (PGuildItem) MemberwiseClone();
        }

        public PGuildItem DeepCopy()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PGuildItem ret = new PGuildItem();
            ret.read(stream);
            return ret;
        }
    }

}
// > <GenerateNetProtocol>
