/*
 * Holds a single point made of a byte id, a ushort lvl and an isAwake flag, and writes or reads it
 * through proto_util in that order. readLoop and writeLoop carry lists as a short count followed
 * by records, which is how PMagicLoop stores its pointList. DeepCopy makes its copy by writing to
 * a new MemoryStream, rewinding it and reading back.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PMagicPoint : BaseProto
    {
        // Methods
        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUByte(msdata);
            this.lvl = proto_util.readUShort(msdata);
            this.isAwake = proto_util.readBool(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PMagicPoint> p)
        {
            // Each point is added to the end of p; a count of 3 reads three id, lvl, isAwake
            // groups in sequence.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PMagicPoint item = new PMagicPoint();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PMagicPoint ShallowCopy()
        {
            // All three fields are value types, so this copy already stands apart from the
            // original.
            return (PMagicPoint) base.MemberwiseClone();
        }

        public PMagicPoint DeepCopy()
        {
            MemoryStream serializationStream = new MemoryStream();
            this.write(serializationStream);
            serializationStream.Position = 0L;
            PMagicPoint point = new PMagicPoint();
            point.read(serializationStream);
            return point;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.id);
            proto_util.writeUShort(msdata, this.lvl);
            proto_util.writeBool(msdata, this.isAwake);
        }

        public static void writeLoop(MemoryStream msdata, List<PMagicPoint> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PMagicPoint>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }

        // Fields
        public byte id;
        public ushort lvl;
        public bool isAwake;
    }
}
