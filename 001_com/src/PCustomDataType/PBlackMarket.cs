/*
 * Carries one market slot (position, goods, amount, price and a buy flag) and moves it through a
 * MemoryStream: read and write take the five fields in one order, the loop methods put a short
 * count before a list of slots, and DeepCopy copies by writing to a fresh stream and reading it
 * back.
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
    public class PBlackMarket : BaseProto
    {
        //位置 0 1 2 
        public byte pos;
        //物品id
        public uint goodsId;
        //数量
        public ushort num;
        //价格
        public uint price;
        //可买
        public bool canBuy;

        ////////////////////////////

        /////////////////////////////////////////////////////
        public void read(MemoryStream msdata)
        {
            // Must match write field for field; any mismatch shifts canBuy and every value after
            // the first difference.
            pos = proto_util.readUByte(msdata);
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUShort(msdata);
            price = proto_util.readUInt(msdata);
            canBuy = proto_util.readBool(msdata);
        }
        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUShort(msdata, num);
            proto_util.writeUInt(msdata, price);
            proto_util.writeBool(msdata, canBuy);
        }
        public static void readLoop(MemoryStream msdata, List<PBlackMarket> p)
        {
            // The count is read once, then each element is read and appended to p, keeping
            // anything already in it.
            int len = proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PBlackMarket element = new PBlackMarket();
                element.read(msdata);
                p.Add(element);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PBlackMarket> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PBlackMarket element in p)
                element.write(msdata);
        }

        /// <summary>
        /// 浅复制
        /// </summary>
        /// <returns></returns>
        public PBlackMarket ShallowCopy()
        {
            // Every field is a value type, so the clone shares no state with the original.
            return (PBlackMarket) this.MemberwiseClone();
        }

        /// <summary>
        /// 深复制
        /// </summary>
        /// <returns></returns>
        public PBlackMarket DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            // Without this rewind, read would start at the end of what write just added.
            stream.Position = 0;
            PBlackMarket p = new PBlackMarket();
            p.read(stream);
            return p;
        }
    }
}
