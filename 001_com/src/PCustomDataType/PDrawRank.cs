/*
 * Holds one rank entry (a byte pos, a name and a uint diam) and moves it to and from a
 * MemoryStream in one fixed field order. readLoop and writeLoop carry a list of entries behind a
 * short count, and DeepCopy copies an entry by writing it to a fresh stream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PDrawRank : BaseProto
    {
        public byte pos;
        public string name;
        public uint diam;

        public PDrawRank()
        {
            // A new entry starts with an empty name rather than null.
            name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            // The order here (byte, string, uint) must match write exactly; a change to one side
            // needs the same change on the other.
            pos = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
            diam = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeString(msdata, name);
            proto_util.writeUInt(msdata, diam);
        }

        public static void readLoop(MemoryStream msdata, List<PDrawRank> p)
        {
            // Entries are added after whatever p already holds, since p is not cleared first.
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDrawRank();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDrawRank> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        public PDrawRank ShallowCopy()
        {
            return (PDrawRank) MemberwiseClone();
        }

        public PDrawRank DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDrawRank();
            tar.read(ms);
            return tar;
        }
    }
}
