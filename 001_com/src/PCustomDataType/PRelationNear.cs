/*
 * Moves a nearby role between a MemoryStream and eight public fields; read and write walk the same
 * field order, and readLoop and writeLoop frame a list with a 16-bit count. The layout is
 * PRelationInfo's without sex, isOnline, intimate and isMuse, so the two records cannot be read as
 * one another in a stream.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A role nearby, offered as a friend.
    /// </summary>
    [Serializable]
    public class PRelationNear : BaseProto
    {
        public ulong roleId;
        public string name = string.Empty;
        public byte job;
        public ushort lvl;
        public byte vip;
        public ulong fightpoint;
        public string customIcon = string.Empty;
        public ushort photoFrame;

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            // name and customIcon are strings whose encoded length varies, so the offset of every
            // later field depends on them and a record cannot be skipped by a fixed byte count.
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            fightpoint = proto_util.readULong(msdata);
            customIcon = proto_util.readString(msdata);
            photoFrame = proto_util.readUShort(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, roleId);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeULong(msdata, fightpoint);
            proto_util.writeString(msdata, customIcon);
            proto_util.writeUShort(msdata, photoFrame);
        }

        public static void readLoop(MemoryStream msdata, List<PRelationNear> p)
        {
            // Entries are appended to p without clearing it, and a count of zero or less reads
            // nothing.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRelationNear v = new PRelationNear();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRelationNear> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PRelationNear v in p)
            {
                v.write(msdata);
            }
        }
    }
}
