/*
 * Serializes a flat record of day, goodsId, num and state. day and state take one byte each, and
 * goodsId and num take an unsigned int each. read and write walk the fields in the same order, and
 * the loop helpers frame a list of these records with a short count placed before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PZeroReturn : BaseProto
    {
        public byte day;

        public uint goodsId;

        public uint num;

        public byte state;


        /// <summary>
        /// Nothing needs setting up here, since every field is a value type and read overwrites
        /// each one.
        /// </summary>
        public PZeroReturn()
        {
        }


        public void read(MemoryStream msdata)
        {


            day = proto_util.readUByte(msdata);
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);

        }

        public void write(MemoryStream msdata)
        {

            proto_util.writeUByte(msdata, day);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUInt(msdata, num);
            proto_util.writeUByte(msdata, state);
        }

        public static void readLoop(MemoryStream msdata, List<PZeroReturn> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PZeroReturn t = new PZeroReturn();
                t.read(msdata);
                p.Add(t);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PZeroReturn> p)
        {
            // The count is cast to short before writing, to match the readShort that readLoop uses
            // to recover it.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PZeroReturn t in p)
            {
                t.write(msdata);
            }
        }

        public PZeroReturn ShallowCopy()
        {
            // With only value-type fields, this clone is already independent of the original.
            return (PZeroReturn)this.MemberwiseClone();
        }

        public PZeroReturn DeepCopy()
        {
            MemoryStream _tempStream = new MemoryStream();
            this.write(_tempStream);

            _tempStream.Position = 0;

            PZeroReturn _result = new PZeroReturn();
            _result.read(_tempStream);

            return _result;
        }
    }
}
