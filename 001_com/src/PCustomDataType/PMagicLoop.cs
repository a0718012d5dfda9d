/*
 * Represents a loop made of a ushort id and a list of PMagicPoint entries, serialized to a
 * MemoryStream through proto_util. read and write handle the id first and then pass the point list
 * to PMagicPoint.readLoop and writeLoop. One record is therefore the id, a short count, and that
 * many points. A list of loops nests this again behind its own count, and DeepCopy copies by
 * writing and reading back.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PMagicLoop : BaseProto
    {
        // Methods
        public PMagicLoop()
        {
            // PMagicPoint.readLoop appends to this list, so read on a freshly built loop ends with
            // exactly the points from the stream.
            this.pointList = new List<PMagicPoint>();
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUShort(msdata);
            PMagicPoint.readLoop(msdata, this.pointList);
        }

        public static void readLoop(MemoryStream msdata, List<PMagicLoop> p)
        {
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PMagicLoop item = new PMagicLoop();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PMagicLoop ShallowCopy()
        {
            return (PMagicLoop) base.MemberwiseClone();
        }

        public PMagicLoop DeepCopy()
        {
            MemoryStream serializationStream = new MemoryStream();
            this.write(serializationStream);
            serializationStream.Position = 0L;
            PMagicLoop loop = new PMagicLoop();
            loop.read(serializationStream);
            return loop;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, this.id);
            PMagicPoint.writeLoop(msdata, this.pointList);
        }

        public static void writeLoop(MemoryStream msdata, List<PMagicLoop> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PMagicLoop>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }

        // Fields
        public ushort id;
        public List<PMagicPoint> pointList;
    }
}
