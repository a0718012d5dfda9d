/*
 * Encodes and decodes one goal record, type and state as single bytes followed by a uint value,
 * and lists of records behind a signed 16-bit count.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// One state-level goal type with its state and value.
    /// </summary>
    [Serializable]
    public class PLevelType : BaseProto
    {
        public byte type;
        public byte state;
        public uint value;

        public void read(MemoryStream msdata)
        {
            // The order is type, state, value, matching write; a change on one side misreads every
            // later field and record.
            type = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
            value = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, type);
            proto_util.writeUByte(msdata, state);
            proto_util.writeUInt(msdata, value);
        }

        public static void readLoop(MemoryStream msdata, List<PLevelType> p)
        {
            // Records are appended to p in stream order, without clearing it first.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PLevelType v = new PLevelType();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLevelType> p)
        {
            // At most 32767 records fit the short count.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PLevelType v in p)
            {
                v.write(msdata);
            }
        }
    }
}
