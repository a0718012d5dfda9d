/*
 * Serializes a liveness entry as three unsigned 16-bit values followed by one isReward byte, and
 * streams lists of entries behind a short count. read and write use the same order, id, value,
 * count, isReward, and both ends of the stream rely on it.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// One liveness goal: its progress and whether its reward was taken.
    /// </summary>
    [Serializable]
    public class PLiveness : BaseProto
    {
        public ushort id;
        /// <summary>
        /// value and count are 16-bit, so each holds at most 65535.
        /// </summary>
        public ushort value;
        public ushort count;
        public byte isReward;

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUShort(msdata);
            value = proto_util.readUShort(msdata);
            count = proto_util.readUShort(msdata);
            isReward = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, id);
            proto_util.writeUShort(msdata, value);
            proto_util.writeUShort(msdata, count);
            proto_util.writeUByte(msdata, isReward);
        }

        public static void readLoop(MemoryStream msdata, List<PLiveness> p)
        {
            // A count of zero or below adds no entries. For a count of 3, three entries are read
            // in turn and appended to p.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PLiveness v = new PLiveness();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLiveness> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PLiveness v in p)
            {
                v.write(msdata);
            }
        }
    }
}
