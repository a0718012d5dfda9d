/*
 * Represents one element as three bytes (x, y and type), read and written in that order through
 * proto_util. The loop helpers wrap lists with a 16-bit count, and DeepCopy copies the element by
 * serializing it and reading it back.
 */
namespace PCustomDataType
{
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// No constructor is declared, so a new element starts with x, y and type all at zero.
    /// </summary>
    [Serializable]
    public class PGuildSlayElem : BaseProto
    {
        public byte x;
        public byte y;
        public byte type;

        public void read(MemoryStream msdata)
        {
            this.x = proto_util.readUByte(msdata);
            this.y = proto_util.readUByte(msdata);
            this.type = proto_util.readUByte(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildSlayElem> p)
        {
            // A count of 4 makes four elements, each built from three readUByte calls.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildSlayElem item = new PGuildSlayElem();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PGuildSlayElem ShallowCopy()
        {
            // With only byte fields, the clone is already fully independent of the original.
            return (PGuildSlayElem) base.MemberwiseClone();
        }

        public PGuildSlayElem DeepCopy()
        {
            MemoryStream destination = new MemoryStream();
            this.write(destination);
            destination.Position = 0L;
            PGuildSlayElem elem = new PGuildSlayElem();
            elem.read(destination);
            return elem;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.x);
            proto_util.writeUByte(msdata, this.y);
            proto_util.writeUByte(msdata, this.type);
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildSlayElem> p)
        {
            // p.Count is narrowed to a short before it is written.
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PGuildSlayElem>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }
    }
}
