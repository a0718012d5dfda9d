/*
 * Describes one row of a daily exchange offer. It holds a table id, an item id, a per-exchange
 * quantity, a bind type, a level limit, a currency type, the cap, the amount already exchanged,
 * and a list of PGoodsSimple costs. read and write move the scalar fields in a fixed order and
 * then delegate the cost list to PGoodsSimple's loop methods, so the list is the last part of each
 * entry on the wire.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PDailyExchange : BaseProto
    { 
        public ushort id;     //可兑换物品表id
        public uint goodsId;     //物品Id
        public ushort num;     //一次兑换的物品数量
        public byte bind;     //绑定类型
        public ushort lvlLimit;     //等级限制
        public byte type;     //货币类型
        public ushort sum;     //最大可兑换数量
        public ushort count;     //已兑换的数量
        public List<PGoodsSimple> costList;     //兑换消耗

        public PDailyExchange()
        {
            // costList is created here because read passes this same list to PGoodsSimple.readLoop
            // to fill, rather than assigning a new one.
            this.costList = new List<PGoodsSimple>();
        }

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUShort(msdata);
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUShort(msdata);
            bind = proto_util.readUByte(msdata);
            lvlLimit = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            sum = proto_util.readUShort(msdata);
            count = proto_util.readUShort(msdata);
            PGoodsSimple.readLoop(msdata,costList);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, id);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUShort(msdata, num);
            proto_util.writeUByte(msdata, bind);
            proto_util.writeUShort(msdata, lvlLimit);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUShort(msdata, sum);
            proto_util.writeUShort(msdata, count);
            PGoodsSimple.writeLoop(msdata,costList);
        }

        public static void readLoop(MemoryStream msdata,List<PDailyExchange> p)
        {
            var t = proto_util.readShort(msdata); 
            for (int i = 0; i < t; ++i)
            { 
                PDailyExchange v = new PDailyExchange();
                v.read(msdata);
                p.Add(v);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDailyExchange> p)
        {
            proto_util.writeShort(msdata, (short)(p.Count));
            foreach (var v in p)
            { 
                v.write(msdata);
            } 
        } 

        /// <summary>
        /// MemberwiseClone copies the costList reference, so the clone and the original share one
        /// list and a change to it shows in both; DeepCopy gives each its own list.
        /// </summary>
        public PDailyExchange ShallowCopy()
        {
            return (PDailyExchange)this.MemberwiseClone();
        }

        public PDailyExchange DeepCopy()
        {
            var tmp = new MemoryStream();
            this.write(tmp);
            tmp.Position = 0;
            var ret = new PDailyExchange();
            ret.read(tmp);
            return ret;
        }
    }
}
