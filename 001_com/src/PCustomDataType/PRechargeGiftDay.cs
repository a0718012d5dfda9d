/*
 * Holds one day number with its PRechargeGiftIndex entries. It encodes the day byte, then the
 * index list through PRechargeGiftIndex's loop methods. PRechargeGift uses this type's loop
 * methods for its own list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PRechargeGiftDay: BaseProto
    {
         public byte day;
         public List<PRechargeGiftIndex> list;
        public PRechargeGiftDay()
        {
            this.list = new List<PRechargeGiftIndex>();
        }

        public void read(MemoryStream msdata)
        {
            // The day is read as a single unsigned byte, so its value ranges from 0 to 255.
            this.day = proto_util.readUByte(msdata);
            PRechargeGiftIndex.readLoop(msdata, this.list);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.day);
            PRechargeGiftIndex.writeLoop(msdata, this.list);
        }


        public static void readLoop(MemoryStream msdata, List<PRechargeGiftDay> p)
        {
            int loopCnt = proto_util.readShort(msdata);
            for(int i = 0; i < loopCnt; ++i)
            {
                PRechargeGiftDay node = new PRechargeGiftDay();
                node.read(msdata);
                p.Add(node);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRechargeGiftDay> p)
        {
            // The count is written before any day so that readLoop knows how many days to decode.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach(PRechargeGiftDay v in p)
            {
                v.write(msdata);
            }
        }

		public PRechargeGiftDay ShallowCopy()
		{
			// The copy shares list with this instance; use DeepCopy to get separate index entries.
			return (PRechargeGiftDay)this.MemberwiseClone();
		}

		public PRechargeGiftDay DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
            write(ms);
			ms.Position = 0;
			PRechargeGiftDay newnd = new PRechargeGiftDay();
			newnd.read(ms);
			return newnd;
		}

    }
}
