using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// One daily dungeon entry. Its read and write must list the same fields in the same order,
    /// because the stream carries no field tags.
    /// </summary>
    [Serializable]
    public class PDungeonDailyInfo : BaseProto
    {
        public uint mapid;
        public byte grade;
        public byte enterCount;
        /// <summary>
        /// Fields are read in the order write emits them: mapid, grade, then enterCount. Reordering
        /// either method shifts every later field and every following record.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            mapid = proto_util.readUInt(msdata);
            grade = proto_util.readUByte(msdata);
            enterCount = proto_util.readUByte(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, mapid);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeUByte(msdata, enterCount);
        }

        /// <summary>
        /// Appends to p and does not clear it, so entries already in the list stay in front of the
        /// decoded ones.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDungeonDailyInfo> p)
        {
            // The count is a signed short. A negative count skips the loop and adds nothing, so
            // the list stays as it was.
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDungeonDailyInfo();
                m.read(msdata);
                p.Add(m);
            }
        }

        /// <summary>
        /// Writes the same layout readLoop expects: a short count, then each record back to back.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PDungeonDailyInfo> p)
        {
            // The cast keeps only the low 16 bits. For example, 40000 entries give a count of
            // -25536. readLoop then adds none of them, and the records that follow are read out of
            // step.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        /// <summary>
        /// Copies only the fields. Reference fields such as strings are shared with the original,
        /// and since strings cannot be changed in place, that sharing has no visible effect.
        /// </summary>
        public PDungeonDailyInfo ShallowCopy()
        {
            return (PDungeonDailyInfo) MemberwiseClone();
        }

        /// <summary>
        /// Copies the record by writing it to a scratch stream and reading it back. The copy keeps
        /// only what write emits.
        /// </summary>
        public PDungeonDailyInfo DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            // The stream must be rewound before reading. Without this, read would start at the end
            // of what was just written.
            ms.Position = 0;
            var tar = new PDungeonDailyInfo();
            tar.read(ms);
            return tar;
        }
    }
    
    /// <summary>
    /// One row of a live dungeon ranking: position, name and record.
    /// </summary>
    [Serializable]
    public class PDungeonLiveRank : BaseProto
    {
        public byte pos;
        public string name;
        public ushort record;
        /// <summary>
        /// The name starts as an empty string rather than null, so a record written before any read
        /// still has a string to emit.
        /// </summary>
        public PDungeonLiveRank()
        {
            name = string.Empty;
        }
        
        /// <summary>
        /// Same order as write: pos, name, record.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
            record = proto_util.readUShort(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeString(msdata, name);
            proto_util.writeUShort(msdata, record);
        }

        public static void readLoop(MemoryStream msdata, List<PDungeonLiveRank> p)
        {
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDungeonLiveRank();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDungeonLiveRank> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        public PDungeonLiveRank ShallowCopy()
        {
            return (PDungeonLiveRank) MemberwiseClone();
        }

        public PDungeonLiveRank DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDungeonLiveRank();
            tar.read(ms);
            return tar;
        }
    }
    
    /// <summary>
    /// One row of the draw ranking. It has the same layout as PDungeonLiveRank except that the last
    /// field is a uint rather than a ushort.
    /// </summary>
    [Serializable]
    public class PDrawRank : BaseProto
    {
        public byte pos;
        public string name;
        public uint diam;

        public PDrawRank()
        {
            name = string.Empty;
        }

        /// <summary>
        /// Same order as write: pos, name, diam.
        /// </summary>
        public void read(MemoryStream msdata)
        {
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
    
    /// <summary>
    /// One draw reward: a goods id and an amount. Unlike the other records here, it does not derive
    /// from BaseProto.
    /// </summary>
    [Serializable]
    public class PDrawReward
    {
        public uint goodsId;
        public uint num;
        public void read(MemoryStream msdata)
        {
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUInt(msdata, num);
        }

        public static void readLoop(MemoryStream msdata, List<PDrawReward> p)
        {
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDrawReward();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDrawReward> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        public PDrawReward ShallowCopy()
        {
            return (PDrawReward) MemberwiseClone();
        }

        public PDrawReward DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDrawReward();
            tar.read(ms);
            return tar;
        }
    }
    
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

        public PDuelRoleInfo ShallowCopy()
        {
            return (PDuelRoleInfo) MemberwiseClone();
        }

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
    
    /// <summary>
    /// One entry of the duel top three. Nothing here limits a list to three entries, so readLoop
    /// takes as many as the count gives.
    /// </summary>
    [Serializable]
    public class PDuelTop3 : BaseProto
    {
        public byte pos;
        public ulong id;
        public string name;
        public byte win;
        public ushort lvl;
        public byte job;
        public ulong fight;
        public ushort winSeq;
        public PDuelTop3()
        {
            name = string.Empty;
        }
        
        /// <summary>
        /// Same order as write: pos, id, name, win, lvl, job, fight, winSeq.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            win = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            job = proto_util.readUByte(msdata);
            fight = proto_util.readULong(msdata);
            winSeq = proto_util.readUShort(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, win);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeUByte(msdata, job);
            proto_util.writeULong(msdata, fight);
            proto_util.writeUShort(msdata, winSeq);
        }

        public static void readLoop(MemoryStream msdata, List<PDuelTop3> p)
        {
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDuelTop3();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDuelTop3> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        public PDuelTop3 ShallowCopy()
        {
            return (PDuelTop3) MemberwiseClone();
        }

        public PDuelTop3 DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDuelTop3();
            tar.read(ms);
            return tar;
        }
    }
    
    /// <summary>
    /// One divination log line: who drew which goods and how many.
    /// </summary>
    [Serializable]
    public class PDivineLog : BaseProto
    {
        public string roleName;
        public uint goodsId;
        public uint num;
        public PDivineLog()
        {
            roleName = string.Empty;
        }
        
        /// <summary>
        /// The name comes first, then goodsId and num, matching write.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleName = proto_util.readString(msdata);
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
        }
        
        public void write(MemoryStream msdata)
        {
            proto_util.writeString(msdata, roleName);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUInt(msdata, num);
        }

        public static void readLoop(MemoryStream msdata, List<PDivineLog> p)
        {
            int len = proto_util.readShort(msdata);
            for (var i = 0; i < len; i++)
            {
                var m = new PDivineLog();
                m.read(msdata);
                p.Add(m);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDivineLog> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (var m in p) m.write(msdata);
        }

        public PDivineLog ShallowCopy()
        {
            return (PDivineLog) MemberwiseClone();
        }

        public PDivineLog DeepCopy()
        {
            var ms = new MemoryStream();
            write(ms);
            ms.Position = 0;
            var tar = new PDivineLog();
            tar.read(ms);
            return tar;
        }
    }
}
