/*
 * Decodes and encodes another role's profile data. read fills the leading scalar fields, hands the
 * stream to the embedded PBaseAttr at its place in the sequence, then reads the trailing fields;
 * write mirrors that exactly. readLoop and writeLoop wrap records in a list framed by a 16-bit
 * count. Because attr sits in the middle, any change to PBaseAttr's own layout moves every field
 * from vip onward.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// Another role's public attributes (OtherPropertyView).
    /// </summary>
    [Serializable]
    public class PRoleAttr : BaseProto
    {
        public ulong id;
        public string name = string.Empty;
        public byte job;
        public ushort level;
        public string customIcon = string.Empty;
        public byte campGroup;
        public ulong loveId;
        public string loveName = string.Empty;
        public uint charm;
        public byte achieveLvl;
        public ushort medal;
        public byte fameLvl;
        /// <summary>
        /// attr is created along with the object and read into in place, so it is not null after
        /// construction and read never swaps in a new instance.
        /// </summary>
        public PBaseAttr attr = new PBaseAttr();
        // The rest of a role the profile views show, after the attributes (this client's layout).
        public byte vip;
        public ulong exp;
        public ulong expFull;
        public uint guildId;
        public string guildName = string.Empty;
        public uint loveIntimate;
        public uint stageLevel;

        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            level = proto_util.readUShort(msdata);
            customIcon = proto_util.readString(msdata);
            campGroup = proto_util.readUByte(msdata);
            loveId = proto_util.readULong(msdata);
            loveName = proto_util.readString(msdata);
            charm = proto_util.readUInt(msdata);
            achieveLvl = proto_util.readUByte(msdata);
            medal = proto_util.readUShort(msdata);
            fameLvl = proto_util.readUByte(msdata);
            // After attr.read the stream must stand exactly at vip; the fields from vip to
            // stageLevel are found correctly only if PBaseAttr consumes all of its own bytes and
            // no more.
            attr.read(msdata);
            vip = proto_util.readUByte(msdata);
            exp = proto_util.readULong(msdata);
            // exp and expFull are read back to back as 64-bit unsigned values and stored as sent,
            // with no ordering between them enforced here.
            expFull = proto_util.readULong(msdata);
            guildId = proto_util.readUInt(msdata);
            guildName = proto_util.readString(msdata);
            loveIntimate = proto_util.readUInt(msdata);
            stageLevel = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, level);
            proto_util.writeString(msdata, customIcon);
            proto_util.writeUByte(msdata, campGroup);
            proto_util.writeULong(msdata, loveId);
            proto_util.writeString(msdata, loveName);
            proto_util.writeUInt(msdata, charm);
            proto_util.writeUByte(msdata, achieveLvl);
            proto_util.writeUShort(msdata, medal);
            proto_util.writeUByte(msdata, fameLvl);
            attr.write(msdata);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeULong(msdata, exp);
            proto_util.writeULong(msdata, expFull);
            proto_util.writeUInt(msdata, guildId);
            proto_util.writeString(msdata, guildName);
            proto_util.writeUInt(msdata, loveIntimate);
            proto_util.writeUInt(msdata, stageLevel);
        }

        public static void readLoop(MemoryStream msdata, List<PRoleAttr> p)
        {
            // Records are appended; p is not cleared first.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRoleAttr v = new PRoleAttr();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRoleAttr> p)
        {
            // p must hold at most 32767 records for the short count to read back the same.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PRoleAttr v in p)
            {
                v.write(msdata);
            }
        }
    }
}
