/*
 * Represents one progress tier of a daily gift: a progress value, a reward list of PGoodsSimple, a
 * display string and a state byte. read and write keep the order value, reward list, desc, state,
 * and delegate the reward list to PGoodsSimple's loop methods in the middle of the entry. DeepCopy
 * uses that read and write pair to produce a copy with its own reward list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PDailyGiftItem : BaseProto
    { 
        public uint val;     //进度
        public List<PGoodsSimple> reward;     //物品列表
        public string desc;     //要显示的字符串
        public byte state;     //进度状态：0进度不足，1进度达成，2已领取

        public PDailyGiftItem()
        {
            this.reward = new List<PGoodsSimple>();
            this.desc = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            val = proto_util.readUInt(msdata);
            // The reward list sits mid-record, so desc and state are only reached after
            // PGoodsSimple.readLoop has consumed the whole list.
            PGoodsSimple.readLoop(msdata,reward);
            desc = proto_util.readString(msdata);
            state = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, val);
            PGoodsSimple.writeLoop(msdata,reward);
            proto_util.writeString(msdata, desc);
            proto_util.writeUByte(msdata, state);
        }

        public static void readLoop(MemoryStream msdata,List<PDailyGiftItem> p)
        {
            var t = proto_util.readShort(msdata); 
            for (int i = 0; i < t; ++i)
            { 
                PDailyGiftItem v = new PDailyGiftItem();
                v.read(msdata);
                p.Add(v);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDailyGiftItem> p)
        {
            proto_util.writeShort(msdata, (short)(p.Count));
            foreach (var v in p)
            { 
                v.write(msdata);
            } 
        } 

        /// <summary>
        /// The clone shares the reward list object with the original.
        /// </summary>
        public PDailyGiftItem ShallowCopy()
        {
            return (PDailyGiftItem)this.MemberwiseClone();
        }

        public PDailyGiftItem DeepCopy()
        {
            var tmp = new MemoryStream();
            this.write(tmp);
            tmp.Position = 0;
            var ret = new PDailyGiftItem();
            ret.read(tmp);
            return ret;
        }
    }
}
