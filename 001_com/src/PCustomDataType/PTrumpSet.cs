/*
 * Carries one trump set entry (a set byte, a main id and a list of key-value pairs) and converts
 * it to and from the byte stream in that order. DeepCopy round-trips through write and read so
 * that the copy gets its own assistList.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    /// <summary>
    /// assistList is written as a count followed by key-value pairs, after set and mainId.
    /// </summary>
    [Serializable]
    public class PTrumpSet
    {
        public byte set;
        public uint mainId;
        public List<PKeyValue> assistList;

        public PTrumpSet()
        {
            assistList = new List<PKeyValue>();
        }

        public void read(MemoryStream msdata)
        {
            set = proto_util.readUByte(msdata);
            mainId = proto_util.readUInt(msdata);
            PKeyValue.readLoop(msdata, assistList);
        }

        /// <summary>
        /// The clone shares assistList with the original.
        /// </summary>
        public PTrumpSet ShallowCopy()
        {
            return (PTrumpSet)MemberwiseClone();
        }

        public PTrumpSet DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            // Rewinding to zero makes read start at the first byte that write produced.
            stream.Position = 0L;
            PTrumpSet copy = new PTrumpSet();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, set);
            proto_util.writeUInt(msdata, mainId);
            PKeyValue.writeLoop(msdata, assistList);
        }

        public static void readLoop(MemoryStream msdata, List<PTrumpSet> p)
        {
            // Items go after any already in p. A count of zero or less leaves p unchanged.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrumpSet item = new PTrumpSet();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrumpSet> p)
        {
            // The count goes out as a short ahead of the items, matching what readLoop reads
            // first.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrumpSet item in p)
            {
                item.write(msdata);
            }
        }
    }
}
