/*
 * Reads and writes one mark as pos, a 16-bit markId and lvl, and builds copies and counted lists
 * on those two methods. DeepCopy writes to a fresh stream, rewinds it and reads into a new object.
 * readLoop and writeLoop frame a list as a 16-bit count followed by its items.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    /// <summary>
    /// Unlike the types above, this class does not derive from BaseProto, but it follows the same
    /// read, write and loop pattern.
    /// </summary>
    [Serializable]
    public class PTrumpMark
    {
        /// <summary>
        /// Wire layout is pos, then a 16-bit markId, then lvl.
        /// </summary>
        public byte pos;
        public ushort markId;
        public byte lvl;

        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
            markId = proto_util.readUShort(msdata);
            lvl = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// Every field is a value type, so the memberwise clone shares nothing with the original.
        /// </summary>
        public PTrumpMark ShallowCopy()
        {
            return (PTrumpMark)MemberwiseClone();
        }

        public PTrumpMark DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTrumpMark copy = new PTrumpMark();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUShort(msdata, markId);
            proto_util.writeUByte(msdata, lvl);
        }

        public static void readLoop(MemoryStream msdata, List<PTrumpMark> p)
        {
            // Items are appended to p, and a zero or negative count adds none.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrumpMark item = new PTrumpMark();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrumpMark> p)
        {
            // Past 32767 items the short cast gives a count that readLoop cannot match.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrumpMark item in p)
            {
                item.write(msdata);
            }
        }
    }
}
