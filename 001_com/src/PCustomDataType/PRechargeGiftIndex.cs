/*
 * Encodes one indexed reward slot as index, value and a state byte, followed by a list of
 * PKeyValue rewards. Lists of slots are written behind a short count. It is the innermost level
 * under PRechargeGiftDay, so its read and write order fixes the tail of every day record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PRechargeGiftIndex: BaseProto
    {
         public uint index;
         public uint value;
         public byte state;
         public List<PKeyValue> reward;
        public PRechargeGiftIndex()
        {
            // Created empty so that read can append rewards and write can run before any reward is
            // added.
            this.reward = new List<PKeyValue>();
        }

        public void read(MemoryStream msdata)
        {
            this.index = proto_util.readUInt(msdata);
            this.value = proto_util.readUInt(msdata);
            this.state = proto_util.readUByte(msdata);
            PKeyValue.readLoop(msdata, this.reward);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, this.index);
            proto_util.writeUInt(msdata, this.value);
            proto_util.writeUByte(msdata, this.state);
            PKeyValue.writeLoop(msdata, this.reward);
        }


        public static void readLoop(MemoryStream msdata, List<PRechargeGiftIndex> p)
        {
            // Each decoded slot is appended, so calling readLoop on a non-empty list keeps the
            // earlier slots ahead of the new ones.
            int loopCnt = proto_util.readShort(msdata);
            for(int i = 0; i < loopCnt; ++i)
            {
                PRechargeGiftIndex node = new PRechargeGiftIndex();
                node.read(msdata);
                p.Add(node);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRechargeGiftIndex> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach(PRechargeGiftIndex v in p)
            {
                v.write(msdata);
            }
        }

		public PRechargeGiftIndex ShallowCopy()
		{
			return (PRechargeGiftIndex)this.MemberwiseClone();
		}

		public PRechargeGiftIndex DeepCopy()
		{
			// The round trip through a fresh stream yields a copy whose reward list is separate
			// from this one.
			MemoryStream ms = new MemoryStream();
            write(ms);
			ms.Position = 0;
			PRechargeGiftIndex newnd = new PRechargeGiftIndex();
			newnd.read(ms);
			return newnd;
		}

    }
}
