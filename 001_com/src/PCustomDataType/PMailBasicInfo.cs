/*
 * Serializes a mail list entry that carries only the one-byte sort field, and reads or writes
 * lists of entries behind a short count.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A mail in the box list; sort is its kind (1 mail, 3 flowers).
    /// </summary>
    [Serializable]
    public class PMailBasicInfo : BaseProto
    {
        public byte sort;

        public void read(MemoryStream msdata)
        {
            sort = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, sort);
        }

        public static void readLoop(MemoryStream msdata, List<PMailBasicInfo> p)
        {
            // After the count, each entry holds just one unsigned byte for sort. Entries are
            // appended to p, and a count of zero or below adds none.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PMailBasicInfo v = new PMailBasicInfo();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMailBasicInfo> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PMailBasicInfo v in p)
            {
                v.write(msdata);
            }
        }
    }
}
