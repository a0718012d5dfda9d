/*
 * Holds one trump set entry and converts it to and from the message byte layout. read and write go
 * through the same fields in the same order, ending with the skill list and the attribute block,
 * so any change to one must be made in the other. DeepCopy writes the entry to a new stream and
 * reads it back into a new instance. ShallowCopy shares the skills list and attr object with the
 * original.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PTrumpSetInfo
    {
        public byte set;
        public uint id;
        public uint trumpId;
        public string name;
        public ushort level;
        public byte evolution;
        public byte quality;
        public uint fightPoint;
        public List<uint> skills;
        public PBaseAttr attr;

        /// <summary>
        /// Creates skills and attr up front so that read and write can use them at once; read fills
        /// them in place.
        /// </summary>
        public PTrumpSetInfo()
        {
            name = string.Empty;
            skills = new List<uint>();
            attr = new PBaseAttr();
        }

        public void read(MemoryStream msdata)
        {
            set = proto_util.readUByte(msdata);
            id = proto_util.readUInt(msdata);
            trumpId = proto_util.readUInt(msdata);
            name = proto_util.readString(msdata);
            level = proto_util.readUShort(msdata);
            evolution = proto_util.readUByte(msdata);
            quality = proto_util.readUByte(msdata);
            fightPoint = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, skills);
            attr.read(msdata);
        }

        public PTrumpSetInfo ShallowCopy()
        {
            return (PTrumpSetInfo)MemberwiseClone();
        }

        public PTrumpSetInfo DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            // Rewinds to the first written byte; without this, read would start at the end of the
            // stream.
            stream.Position = 0L;
            PTrumpSetInfo copy = new PTrumpSetInfo();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, set);
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, trumpId);
            proto_util.writeString(msdata, name);
            proto_util.writeUShort(msdata, level);
            proto_util.writeUByte(msdata, evolution);
            proto_util.writeUByte(msdata, quality);
            proto_util.writeUInt(msdata, fightPoint);
            proto_util.writeLoopUInt(msdata, skills);
            attr.write(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PTrumpSetInfo> p)
        {
            // The count is read as a signed 16-bit value, so a negative count adds nothing. Items
            // are appended to p, which is not cleared first.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrumpSetInfo item = new PTrumpSetInfo();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrumpSetInfo> p)
        {
            // The count goes first, matching the order that readLoop expects.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrumpSetInfo item in p)
            {
                item.write(msdata);
            }
        }
    }
}
