/*
 * Holds one trump's state and moves it to and from the byte stream, with read and write taking the
 * fields in the same fixed order. readLoop and writeLoop put a short count before the items.
 * DeepCopy reuses write and read to build a copy that shares nothing with the original. The
 * constructor must run before read, because read fills the lists and attr that the constructor
 * made rather than creating new ones.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    /// <summary>
    /// Wire layout ends with the two skill lists and then the nested attr block. attr is created in
    /// the constructor because read calls attr.read on the existing object.
    /// </summary>
    [Serializable]
    public class PTrumpActive : BaseProto
    {
        public uint trumpId;
        public byte star;
        public byte grade;
        public ulong fightPoint;
        public List<uint> talentSkills;
        public List<uint> normalSkills;
        public PBaseAttr attr;

        public PTrumpActive()
        {
            talentSkills = new List<uint>();
            normalSkills = new List<uint>();
            attr = new PBaseAttr();
        }

        /// <summary>
        /// The order here must match write exactly, since each field starts where the previous one
        /// ended.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            trumpId = proto_util.readUInt(msdata);
            star = proto_util.readUByte(msdata);
            grade = proto_util.readUByte(msdata);
            fightPoint = proto_util.readULong(msdata);
            proto_util.readLoopUInt(msdata, talentSkills);
            proto_util.readLoopUInt(msdata, normalSkills);
            attr.read(msdata);
        }

        /// <summary>
        /// The clone shares talentSkills, normalSkills and the attr object with the original.
        /// </summary>
        public PTrumpActive ShallowCopy()
        {
            return (PTrumpActive)MemberwiseClone();
        }

        public PTrumpActive DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            // Setting the position back to zero makes read start at the first byte that write
            // produced.
            stream.Position = 0L;
            // The fresh object brings its own lists and attr from the constructor, so filling them
            // leaves the original's untouched.
            PTrumpActive copy = new PTrumpActive();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, trumpId);
            proto_util.writeUByte(msdata, star);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeULong(msdata, fightPoint);
            proto_util.writeLoopUInt(msdata, talentSkills);
            proto_util.writeLoopUInt(msdata, normalSkills);
            attr.write(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PTrumpActive> p)
        {
            // Items are appended after anything already in p. A count of zero or below adds
            // nothing.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrumpActive item = new PTrumpActive();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrumpActive> p)
        {
            // The count is sent as a short, so the list must hold at most 32767 items for readLoop
            // to get the same number back.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrumpActive item in p)
            {
                item.write(msdata);
            }
        }
    }
}
