/*
 * Reads and writes one login role as id, name, job and lvl in that order, and handles lists of
 * roles as a 16-bit count followed by the records.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A role of the account in the login role list.
    /// </summary>
    [Serializable]
    public class PRole : BaseProto
    {
        public ulong id;
        public string name = string.Empty;
        public byte job;
        public ushort lvl;

        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, lvl);
        }

        public static void readLoop(MemoryStream msdata, List<PRole> p)
        {
            // readLoop only appends, so a caller refreshing the role list must pass an empty list
            // or the old roles stay in front of the new ones.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRole v = new PRole();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PRole> p)
        {
            // A list of more than 32767 roles does not keep its count through the short cast.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PRole v in p)
            {
                v.write(msdata);
            }
        }
    }
}
