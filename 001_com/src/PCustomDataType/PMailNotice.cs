/*
 * Holds a mail notice made of a uint id and two strings, title and link, and serializes it to and
 * from a MemoryStream via proto_util in the order id, title, link. readLoop and writeLoop move
 * lists as a short count followed by the records. DeepCopy produces a separate copy through a
 * write and read round trip.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PMailNotice : BaseProto
    {
        // Methods
        public PMailNotice()
        {
            // title and link start empty rather than null, so a notice that was never read still
            // has string values to write.
            this.title = string.Empty;
            this.link = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.title = proto_util.readString(msdata);
            this.link = proto_util.readString(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PMailNotice> p)
        {
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PMailNotice item = new PMailNotice();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PMailNotice ShallowCopy()
        {
            // The copy refers to the same title and link strings; because strings are immutable,
            // assigning new values on one notice never affects the other.
            return (PMailNotice) base.MemberwiseClone();
        }

        public PMailNotice DeepCopy()
        {
            MemoryStream serializationStream = new MemoryStream();
            this.write(serializationStream);
            serializationStream.Position = 0L;
            PMailNotice notice = new PMailNotice();
            notice.read(serializationStream);
            return notice;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, this.id);
            proto_util.writeString(msdata, this.title);
            proto_util.writeString(msdata, this.link);
        }

        public static void writeLoop(MemoryStream msdata, List<PMailNotice> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PMailNotice>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }

        // Fields
        public uint id;
        public string title;
        public string link;
    }
}
