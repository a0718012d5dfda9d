/*
 * Encodes and decodes one draw reward, goodsId then num, and lists of rewards behind a signed
 * 16-bit count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// One draw reward: a goods id and an amount. Unlike the other records here, it does not derive
    /// from BaseProto.
    /// </summary>
    [Serializable]
    public class PDrawReward
    {
        public uint goodsId;
        public uint num;
        public void read(MemoryStream msdata)
        {
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUInt(msdata, num);
        }

        public static void readLoop(MemoryStream msdata, List<PDrawReward> p)
        {
            // readLoop appends to p without clearing it, so a reused list keeps earlier rewards in
            // front.
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDrawReward();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDrawReward> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        /// <summary>
        /// With only value fields, the memberwise clone already shares nothing with the source.
        /// </summary>
        public PDrawReward ShallowCopy()
        {
            return (PDrawReward) MemberwiseClone();
        }

        /// <summary>
        /// Gives the same result as ShallowCopy here, but by writing and rereading, rewinding the
        /// stream so read starts at its first field.
        /// </summary>
        public PDrawReward DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDrawReward();
            tar.read(ms);
            return tar;
        }
    }
}
