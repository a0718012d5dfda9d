/*
 * Encodes and decodes one guild applicant, a ulong id, name, job, lvl and vip in that order, and
 * lists of applicants behind a signed 16-bit count.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A role asking to join the guild.
    /// </summary>
    [Serializable]
    public class PGuildApplyMember : BaseProto
    {
        public ulong id;
        /// <summary>
        /// Empty by default so write has a string to send before any read.
        /// </summary>
        public string name = string.Empty;
        public byte job;
        public ushort lvl;
        public byte vip;

        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            // The name sits between the fixed-size id and job, so job, lvl and vip are located
            // only after the string is consumed.
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeUByte(msdata, vip);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildApplyMember> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGuildApplyMember v = new PGuildApplyMember();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuildApplyMember> p)
        {
            // The short cast limits a list to 32767 applicants for the prefix to match.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PGuildApplyMember v in p)
            {
                v.write(msdata);
            }
        }
    }
}
