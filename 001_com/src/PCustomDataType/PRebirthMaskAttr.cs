/*
 * Encodes one attribute entry as a type byte followed by two unsigned ints, value then max. Lists
 * of entries are encoded as a short count followed by each entry in list order. PRebirthMask calls
 * these loop methods for its attr list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PRebirthMaskAttr: BaseProto
    {
         public byte type;
         public uint value;
         public uint max;
        public PRebirthMaskAttr()
        {
        }

        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            this.value = proto_util.readUInt(msdata);
            this.max = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeUInt(msdata, this.value);
            proto_util.writeUInt(msdata, this.max);
        }


        public static void readLoop(MemoryStream msdata, List<PRebirthMaskAttr> p)
        {
            // The count is signed, so a negative count read from the stream skips the loop and
            // leaves p unchanged.
            int loopCnt = proto_util.readShort(msdata);
            for(int i = 0; i < loopCnt; ++i)
            {
                PRebirthMaskAttr node = new PRebirthMaskAttr();
                node.read(msdata);
                p.Add(node);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRebirthMaskAttr> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach(PRebirthMaskAttr v in p)
            {
                v.write(msdata);
            }
        }

		public PRebirthMaskAttr ShallowCopy()
		{
			return (PRebirthMaskAttr)this.MemberwiseClone();
		}

		public PRebirthMaskAttr DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
            write(ms);
			// Position must go back to 0 after writing, otherwise read would start at the end of
			// the stream.
			ms.Position = 0;
			PRebirthMaskAttr newnd = new PRebirthMaskAttr();
			newnd.read(ms);
			return newnd;
		}

    }
}
