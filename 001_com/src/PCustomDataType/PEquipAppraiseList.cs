/*
 * Holds an id paired with a list of PEquipAppraiseArray entries, and moves it to and from a
 * MemoryStream as a flat run of fields with no tags. read and write have to visit the fields in
 * the same order, and each list goes out with a short count in front of it. DeepCopy round-trips
 * the record through a temporary stream to get its own list, while ShallowCopy shares the list
 * with the original.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    [Serializable]
    public class PEquipAppraiseList : Proto.BaseProto
    {
        public uint id;
        public List<PEquipAppraiseArray> attr;

        public PEquipAppraiseList()
        {
            attr = new List<PEquipAppraiseArray>();
        }

        public void read(MemoryStream msdata)
        {
            id = Proto.proto_util.readUInt(msdata);
            // Entries are appended to attr rather than replacing it, so calling read on an
            // instance that is already filled adds to its old contents; readLoop and DeepCopy
            // always read into a new instance.
            PEquipAppraiseArray.readLoop(msdata, this.attr);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, id);
            PEquipAppraiseArray.writeLoop(msdata, this.attr);
        }

        public static void readLoop(MemoryStream msdata, List<PEquipAppraiseList> p)
        {
            int size = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < size; ++i)
            {
                PEquipAppraiseList v = new PEquipAppraiseList();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PEquipAppraiseList> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PEquipAppraiseList v in p)
            {
                v.write(msdata);
            }
        }

        public PEquipAppraiseList ShallowCopy()
        {
            return (PEquipAppraiseList)this.MemberwiseClone();
        }

        public PEquipAppraiseList DeepCopy()
        {
            MemoryStream tmpStream = new MemoryStream();
            write(tmpStream);
            tmpStream.Position = 0;
            PEquipAppraiseList v = new PEquipAppraiseList();
            v.read(tmpStream);
            return v;
        }
    }
}
