/*
 * Serializes a role shown in a rank row and reads or writes lists of roles behind a short count.
 * The role holds id, name, job, level and vip, then fightpoint, the fashion, weapon, weaponStar
 * and wing values, then topJob and topRoleName. PRank.read and PRank.write call the loop methods
 * here for a row's role list. The field order in read and write must therefore stay the same for
 * those rows to decode.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A role shown in a rank row (TopList views).
    /// </summary>
    [Serializable]
    public class PRankRole : BaseProto
    {
        public ulong userid;
        public string name = string.Empty;
        public byte job;
        public ushort lvl;
        public byte vip;
        public ulong fightpoint;
        public uint fashion;
        public uint weapon;
        public byte weaponStar;
        public uint wing;
        public byte topJob;
        /// <summary>
        /// Both strings start empty, so writing a newly built role sends empty strings rather than
        /// null.
        /// </summary>
        public string topRoleName = string.Empty;

        public void read(MemoryStream msdata)
        {
            userid = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            fightpoint = proto_util.readULong(msdata);
            fashion = proto_util.readUInt(msdata);
            weapon = proto_util.readUInt(msdata);
            weaponStar = proto_util.readUByte(msdata);
            wing = proto_util.readUInt(msdata);
            topJob = proto_util.readUByte(msdata);
            // topRoleName is the last field, so a role's length varies at both name and
            // topRoleName.
            topRoleName = proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, userid);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeULong(msdata, fightpoint);
            proto_util.writeUInt(msdata, fashion);
            proto_util.writeUInt(msdata, weapon);
            proto_util.writeUByte(msdata, weaponStar);
            proto_util.writeUInt(msdata, wing);
            proto_util.writeUByte(msdata, topJob);
            proto_util.writeString(msdata, topRoleName);
        }

        public static void readLoop(MemoryStream msdata, List<PRankRole> p)
        {
            // Roles are appended to p in stream order, and a count of zero or below adds none.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRankRole v = new PRankRole();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRankRole> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PRankRole v in p)
            {
                v.write(msdata);
            }
        }
    }
}
