/*
 * Encodes a record of three bytes, a list of unsigned ints and a list of PRebirthMaskAttr entries
 * to a MemoryStream and back, in declared field order. The nested attribute list is handled by
 * PRebirthMaskAttr's own loop methods. Copies come either from MemberwiseClone or from writing and
 * rereading the record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [global::System.Serializable]
    public class PRebirthMask: BaseProto
    {
         public byte lvl;
         public byte state;
         public byte isOn;
         public List<UInt32> chipList;
         public List<PRebirthMaskAttr> attr;
        public PRebirthMask()
        {
            // Fresh empty lists let read fill them and let write handle a record whose lists were
            // never filled.
            this.chipList = new List<UInt32>();
            this.attr = new List<PRebirthMaskAttr>();
        }

        public void read(MemoryStream msdata)
        {
            this.lvl = proto_util.readUByte(msdata);
            this.state = proto_util.readUByte(msdata);
            this.isOn = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, this.chipList);
            PRebirthMaskAttr.readLoop(msdata, this.attr);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.lvl);
            proto_util.writeUByte(msdata, this.state);
            proto_util.writeUByte(msdata, this.isOn);
            proto_util.writeLoopUInt(msdata, this.chipList);
            PRebirthMaskAttr.writeLoop(msdata, this.attr);
        }


        public static void readLoop(MemoryStream msdata, List<PRebirthMask> p)
        {
            int loopCnt = proto_util.readShort(msdata);
            for(int i = 0; i < loopCnt; ++i)
            {
                PRebirthMask node = new PRebirthMask();
                node.read(msdata);
                p.Add(node);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRebirthMask> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach(PRebirthMask v in p)
            {
                v.write(msdata);
            }
        }

		public PRebirthMask ShallowCopy()
		{
			// The clone shares chipList and attr with this instance, so a change to either list
			// through one object shows through the other.
			return (PRebirthMask)this.MemberwiseClone();
		}

		public PRebirthMask DeepCopy()
		{
			// Writing and then reading back gives the copy its own lists and its own
			// PRebirthMaskAttr objects.
			MemoryStream ms = new MemoryStream();
            write(ms);
			ms.Position = 0;
			PRebirthMask newnd = new PRebirthMask();
			newnd.read(ms);
			return newnd;
		}

    }
}
