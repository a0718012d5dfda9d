/*
 * Holds a goods id, count and bind flag and moves them to and from a MemoryStream through
 * proto_util. read and write handle the fields in one fixed order with no tags, so both must list
 * them the same way. readLoop and writeLoop frame a list with a 16-bit count in front. DeepCopy
 * reuses write and then read to build its copy.
 */
using System;
using System.Collections.Generic;
using Proto;

// < <GenerateNetProtocol>
namespace PCustomDataType
{

    /// <summary>
    /// 通用结构：物品简化版
    /// </summary>
    [Serializable]
    public class PGoodsSimple : BaseProto
    {
        /// <summary>
        /// 商品id
        /// </summary>
        public uint id;

        /// <summary>
        /// 商品数量
        /// </summary>
        public uint count;

        /// <summary>
        /// 是否绑定
        /// </summary>
        public byte bind;

        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            count = proto_util.readUInt(msdata);
            bind = proto_util.readUByte(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, count);
            proto_util.writeUByte(msdata, bind);
        }

        /// <summary>
        /// Appends to p without clearing it, so entries already in the list are kept; a count of
        /// zero or below leaves p unchanged.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, List<PGoodsSimple> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGoodsSimple v = new PGoodsSimple();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, List<PGoodsSimple> p)
        {
            // The count is cast to short, so a list must stay within 32767 entries for readLoop to
            // get the same count back.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PGoodsSimple v in p)
            {
                v.write(msdata);
            }
        }

        public PGoodsSimple()
        {
        }

        public PGoodsSimple ShallowCopy()
        {
            return (PGoodsSimple) MemberwiseClone();
        }

        public PGoodsSimple DeepCopy()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PGoodsSimple ret = new PGoodsSimple();
            ret.read(stream);
            return ret;
        }
    }

}
// > <GenerateNetProtocol>
