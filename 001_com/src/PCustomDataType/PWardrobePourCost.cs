/*
 * Holds one record of five numeric fields and moves it to and from a MemoryStream in a fixed
 * order: type, goodsId, num, min, max. read and write must keep that same order, because the
 * stream has no field markers to tell one value from the next. readLoop and writeLoop frame a list
 * as a short count followed by each record in turn. DeepCopy reuses write and then read to build a
 * separate instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PWardrobePourCost : BaseProto
    {
        public byte type;

        public uint goodsId;

        public uint num;

        public ushort min;

        public ushort max;


        public PWardrobePourCost()
        {
        }


        public void read(MemoryStream msdata)
        {


            type = proto_util.readUByte(msdata);
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
            min = proto_util.readUShort(msdata);
            max = proto_util.readUShort(msdata);

        }

        public void write(MemoryStream msdata)
        {

            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUInt(msdata, num);
            proto_util.writeUShort(msdata, min);
            proto_util.writeUShort(msdata, max);
        }

        public static void readLoop(MemoryStream msdata, List<PWardrobePourCost> p)
        {
            // Appends to p without clearing it first. A count of zero or a negative count leaves
            // the list unchanged.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PWardrobePourCost t = new PWardrobePourCost();
                t.read(msdata);
                p.Add(t);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PWardrobePourCost> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PWardrobePourCost t in p)
            {
                t.write(msdata);
            }
        }

        /// <summary>
        /// Every field is a value type, so this clone shares no state with the original.
        /// </summary>
        public PWardrobePourCost ShallowCopy()
        {
            return (PWardrobePourCost)this.MemberwiseClone();
        }

        public PWardrobePourCost DeepCopy()
        {
            MemoryStream _tempStream = new MemoryStream();
            this.write(_tempStream);

            // Rewinds to the start of the stream. Without this, read would begin past the bytes
            // that write just produced.
            _tempStream.Position = 0;

            PWardrobePourCost _result = new PWardrobePourCost();
            _result.read(_tempStream);

            return _result;
        }
    }
}
