/*
 * Encodes a recharge gift record: an id, a type byte, a sum, start and end times, then a list of
 * PRechargeGiftDay entries that in turn hold PRechargeGiftIndex entries. read and write walk this
 * nesting in the same field order, so one stream carries the whole tree. Lists of gifts are
 * written behind a short count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PRechargeGift: BaseProto
    {
         public uint id;
         public byte type;
         public uint sum;
         public uint startTime;
         public uint endTime;
         public List<PRechargeGiftDay> list;
        public PRechargeGift()
        {
            // The day list is created up front so that read can append decoded days and write can
            // run on a new instance.
            this.list = new List<PRechargeGiftDay>();
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.type = proto_util.readUByte(msdata);
            this.sum = proto_util.readUInt(msdata);
            this.startTime = proto_util.readUInt(msdata);
            this.endTime = proto_util.readUInt(msdata);
            PRechargeGiftDay.readLoop(msdata, this.list);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, this.id);
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeUInt(msdata, this.sum);
            proto_util.writeUInt(msdata, this.startTime);
            proto_util.writeUInt(msdata, this.endTime);
            PRechargeGiftDay.writeLoop(msdata, this.list);
        }


        public static void readLoop(MemoryStream msdata, List<PRechargeGift> p)
        {
            int loopCnt = proto_util.readShort(msdata);
            for(int i = 0; i < loopCnt; ++i)
            {
                PRechargeGift node = new PRechargeGift();
                node.read(msdata);
                p.Add(node);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRechargeGift> p)
        {
            // Writes the count, then each gift with its full nested day and index lists. With two
            // gifts, the stream holds count 2, then gift one, then gift two.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach(PRechargeGift v in p)
            {
                v.write(msdata);
            }
        }

		public PRechargeGift ShallowCopy()
		{
			return (PRechargeGift)this.MemberwiseClone();
		}

		public PRechargeGift DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
            write(ms);
			ms.Position = 0;
			PRechargeGift newnd = new PRechargeGift();
			newnd.read(ms);
			return newnd;
		}

    }
}
