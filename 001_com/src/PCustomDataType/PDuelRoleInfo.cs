/*
 * Encodes and decodes one duel player's id, job, name, winSeq, fight and credit in the fixed order
 * shared by read and write. Lists of players go behind a signed 16-bit count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// Info for one duel player.
    /// </summary>
    [Serializable]
    public class PDuelRoleInfo : BaseProto
    {
        public ulong id;
        public byte job;
        public string name;
        public ushort winSeq;
        public ulong fight;
        public uint credit;
        /// <summary>
        /// name starts empty instead of null, so a new instance can be written without a read
        /// first.
        /// </summary>
        public PDuelRoleInfo()
        {
            name = string.Empty;
        }
        
        /// <summary>
        /// Same order as write: id, job, name, winSeq, fight, credit. The id and fight fields are
        /// ulongs, so they use the long readers.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            job = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
            winSeq = proto_util.readUShort(msdata);
            fight = proto_util.readULong(msdata);
            credit = proto_util.readUInt(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeUByte(msdata, job);
            proto_util.writeString(msdata, name);
            proto_util.writeUShort(msdata, winSeq);
            proto_util.writeULong(msdata, fight);
            proto_util.writeUInt(msdata, credit);
        }

        public static void readLoop(MemoryStream msdata, List<PDuelRoleInfo> p)
        {
            // len comes from a signed 16-bit read; a zero or negative value adds no entries.
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDuelRoleInfo();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDuelRoleInfo> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        /// <summary>
        /// MemberwiseClone copies the two ulongs and the other numbers by value and shares the name
        /// string, which cannot change in place.
        /// </summary>
        public PDuelRoleInfo ShallowCopy()
        {
            return (PDuelRoleInfo) MemberwiseClone();
        }

        /// <summary>
        /// Serializes into a fresh stream, rewinds it to 0 and reads a new instance, so the copy
        /// holds exactly what write emits.
        /// </summary>
        public PDuelRoleInfo DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDuelRoleInfo();
            tar.read(ms);
            return tar;
        }
    }
}
