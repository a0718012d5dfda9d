/*
 * Pairs a uint equipment id with a ushort mark id, and writes and reads them in that order. Since
 * both fields are value types, ShallowCopy already yields an independent copy; DeepCopy reaches
 * the same result through a write and read round trip on a temporary stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    [Serializable]
    public class PEquipMark : Proto.BaseProto
    {
        public uint equipId;
        public ushort markId;

        public PEquipMark()
        {
        }

        public void read(MemoryStream msdata)
        {
            equipId = Proto.proto_util.readUInt(msdata);
            markId = Proto.proto_util.readUShort(msdata);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, equipId);
            Proto.proto_util.writeUShort(msdata, markId);
        }

        public static void readLoop(MemoryStream msdata, List<PEquipMark> p)
        {
            // The short count read first sets how many records follow; each is read into a new
            // PEquipMark and appended to p, leaving any existing entries in place.
            int size = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < size; ++i)
            {
                PEquipMark v = new PEquipMark();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PEquipMark> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PEquipMark v in p)
            {
                v.write(msdata);
            }
        }

        public PEquipMark ShallowCopy()
        {
            return (PEquipMark)this.MemberwiseClone();
        }

        public PEquipMark DeepCopy()
        {
            MemoryStream tmpStream = new MemoryStream();
            write(tmpStream);
            tmpStream.Position = 0;
            PEquipMark v = new PEquipMark();
            v.read(tmpStream);
            return v;
        }
    }
}
