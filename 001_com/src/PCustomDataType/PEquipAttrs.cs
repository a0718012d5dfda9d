/*
 * Carries an id and a list of uint values, written with the id first and then the list through
 * proto_util's uint list helpers. readLoop and writeLoop handle a count-prefixed list of these
 * records, and readLoop reads each one into a new instance before appending it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    [Serializable]
    public class PEquipAttrs : Proto.BaseProto
    {
        public uint id;
        public List<uint> attrs;

        public PEquipAttrs()
        {
            attrs = new List<uint>();
        }

        public void read(MemoryStream msdata)
        {
            id = Proto.proto_util.readUInt(msdata);
            Proto.proto_util.readLoopUInt(msdata,  attrs);
        }

        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeLoopUInt(msdata,  attrs);
        }

        public static void readLoop(MemoryStream msdata, List<PEquipAttrs> p)
        {
            int size = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < size; ++i)
            {
                PEquipAttrs v = new PEquipAttrs();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PEquipAttrs> p)
        {
            // The count is narrowed to short, so the list has to stay within 32767 entries for its
            // count to survive the cast.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PEquipAttrs v in p)
            {
                v.write(msdata);
            }
        }

        public PEquipAttrs ShallowCopy()
        {
            return (PEquipAttrs)this.MemberwiseClone();
        }

        public PEquipAttrs DeepCopy()
        {
            MemoryStream tmpStream = new MemoryStream();
            write(tmpStream);
            // Rewinding is needed because write leaves the position at the end, where read would
            // find no data.
            tmpStream.Position = 0;
            PEquipAttrs v = new PEquipAttrs();
            v.read(tmpStream);
            return v;
        }
    }
}
