/*
 * Serializes one rank row in this order: pos, a counted list of PRankRole records, the guildName
 * string, and a list of 64-bit data values handled by proto_util's ULong loop helpers. read and
 * write follow the same order, so the roles always come before the guild name and data always
 * comes last.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// One rank row: place, roles, guild name and the ranked values.
    /// </summary>
    [Serializable]
    public class PRank : BaseProto
    {
        public ushort pos;
        public List<PRankRole> role = new List<PRankRole>();
        public string guildName = string.Empty;
        /// <summary>
        /// Holds unsigned 64-bit values, which read adds through proto_util.readLoopULong.
        /// </summary>
        public List<ulong> data = new List<ulong>();

        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUShort(msdata);
            PRankRole.readLoop(msdata, role);
            guildName = proto_util.readString(msdata);
            proto_util.readLoopULong(msdata, data);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, pos);
            PRankRole.writeLoop(msdata, role);
            proto_util.writeString(msdata, guildName);
            proto_util.writeLoopULong(msdata, data);
        }

        public static void readLoop(MemoryStream msdata, List<PRank> p)
        {
            // Each row is read in full, its roles and data included, before the next row starts.
            // Each row is then appended to p.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRank v = new PRank();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRank> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PRank v in p)
            {
                v.write(msdata);
            }
        }
    }
}
