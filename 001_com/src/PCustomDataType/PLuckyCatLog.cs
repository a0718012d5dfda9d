/*
 * Holds one log record of a name plus four uint values (price, rate, goodsId, num) and converts it
 * to and from a MemoryStream through proto_util. read and write handle the fields in one fixed
 * order. readLoop and writeLoop frame a list as a short count followed by that many records back
 * to back. DeepCopy relies on this pairing: it writes the object out and reads it back into a new
 * one.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PLuckyCatLog : BaseProto
    {
        // Methods
        public PLuckyCatLog()
        {
            // Starts name as empty rather than null, so write on a never-read instance still has a
            // string to pass along.
            this.name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            // Field order here must match write exactly; any reordering shifts every later field
            // in the stream.
            this.name = proto_util.readString(msdata);
            this.price = proto_util.readUInt(msdata);
            this.rate = proto_util.readUInt(msdata);
            this.goodsId = proto_util.readUInt(msdata);
            this.num = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PLuckyCatLog> p)
        {
            // Items are appended to p without clearing it; a count of zero, or one read as
            // negative, adds nothing.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PLuckyCatLog item = new PLuckyCatLog();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PLuckyCatLog ShallowCopy()
        {
            return (PLuckyCatLog) base.MemberwiseClone();
        }

        public PLuckyCatLog DeepCopy()
        {
            MemoryStream serializationStream = new MemoryStream();
            this.write(serializationStream);
            serializationStream.Position = 0L;
            PLuckyCatLog log = new PLuckyCatLog();
            log.read(serializationStream);
            return log;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeString(msdata, this.name);
            proto_util.writeUInt(msdata, this.price);
            proto_util.writeUInt(msdata, this.rate);
            proto_util.writeUInt(msdata, this.goodsId);
            proto_util.writeUInt(msdata, this.num);
        }

        public static void writeLoop(MemoryStream msdata, List<PLuckyCatLog> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PLuckyCatLog>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }

        // Fields
        public string name;
        public uint price;
        public uint rate;
        public uint goodsId;
        public uint num;
    }
}
