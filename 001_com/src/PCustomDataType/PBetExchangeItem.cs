/*
 * Carries one exchange entry of four numbers and moves it through a MemoryStream: read and write
 * take the fields in the same order, readLoop and writeLoop put a short count before a list of
 * entries, and DeepCopy copies by writing to a new stream and reading it back.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
using System;
using UnityEngine;
using XLua;

namespace PCustomDataType
{
    [Serializable]
    [Hotfix]
    public class PBetExchangeItem : BaseProto
    {
        //兑换序号
        public ushort id;
        //兑换物
        public uint goodsId;
        //数量
        public ushort num;
        //单价
        public uint price;

        ////////////////////////////

        /////////////////////////////////////////////////////
        public void read(MemoryStream msdata)
        {
            // The read order id, goodsId, num, price mirrors write, so both must change together.
            id = proto_util.readUShort(msdata);
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUShort(msdata);
            price = proto_util.readUInt(msdata);
        }
        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, id);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUShort(msdata, num);
            proto_util.writeUInt(msdata, price);
        }
        public static void readLoop(MemoryStream msdata, List<PBetExchangeItem> p)
        {
            // The count comes first, then that many entries are appended to p, which is not
            // cleared beforehand.
            int len = proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PBetExchangeItem element = new PBetExchangeItem();
                element.read(msdata);
                p.Add(element);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PBetExchangeItem> p)
        {
            // An empty list writes only the count 0, which readLoop turns into no entries.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PBetExchangeItem element in p)
                element.write(msdata);
        }

        /// <summary>
        /// 浅复制
        /// </summary>
        /// <returns></returns>
        public PBetExchangeItem ShallowCopy()
        {
            // All fields are value types, so this copy is already independent of the original.
            return (PBetExchangeItem) this.MemberwiseClone();
        }

        /// <summary>
        /// 深复制
        /// </summary>
        /// <returns></returns>
        public PBetExchangeItem DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PBetExchangeItem p = new PBetExchangeItem();
            p.read(stream);
            return p;
        }
    }
}
