/*
 * Carries a rank position with two reward lists. It encodes the position first, then each list
 * through PKeyValue.writeLoop, and decodes them in the same order through PKeyValue.readLoop.
 * Lists of these records are written behind a short count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PRankReward: BaseProto
    {
         public UInt16 pos;
         public List<PKeyValue> reward;
         public List<PKeyValue> rewardExtra;
        public PRankReward()
        {
            // Both lists are created here because read appends into them and write walks them, so
            // neither may be null.
            this.reward = new List<PKeyValue>();
            this.rewardExtra = new List<PKeyValue>();
        }

        public void read(MemoryStream msdata)
        {
            this.pos = proto_util.readUShort(msdata);
            PKeyValue.readLoop(msdata, this.reward);
            PKeyValue.readLoop(msdata, this.rewardExtra);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, this.pos);
            PKeyValue.writeLoop(msdata, this.reward);
            PKeyValue.writeLoop(msdata, this.rewardExtra);
        }


        public static void readLoop(MemoryStream msdata, List<PRankReward> p)
        {
            int loopCnt = proto_util.readShort(msdata);
            for(int i = 0; i < loopCnt; ++i)
            {
                PRankReward node = new PRankReward();
                node.read(msdata);
                p.Add(node);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRankReward> p)
        {
            // In the default unchecked context a count above 32767 wraps, for example 40000
            // becomes -25536. readLoop then reads that negative count and decodes no items.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach(PRankReward v in p)
            {
                v.write(msdata);
            }
        }

		public PRankReward ShallowCopy()
		{
			return (PRankReward)this.MemberwiseClone();
		}

		public PRankReward DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
            write(ms);
			ms.Position = 0;
			PRankReward newnd = new PRankReward();
			newnd.read(ms);
			return newnd;
		}

    }
}
