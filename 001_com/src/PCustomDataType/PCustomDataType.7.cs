namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    /// <summary>
    /// Wire layout is times, goodsId, num, state, in that order. read and write must list the
    /// fields identically, or every field after the first mismatch is read from the wrong bytes.
    /// </summary>
    [Serializable]
    public class PTreaExtraReward : BaseProto
    {
        public byte times;
        public uint goodsId;
        public byte num;
        public byte state;

        public void read(MemoryStream msdata)
        {
            times = proto_util.readUByte(msdata);
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// MemberwiseClone copies only the field values. This type has only value fields, so the
        /// clone shares nothing with the original.
        /// </summary>
        public PTreaExtraReward ShallowCopy()
        {
            return (PTreaExtraReward)MemberwiseClone();
        }

        /// <summary>
        /// The full copy round-trips through a fresh MemoryStream, so it yields exactly the fields
        /// write emits and read consumes, and no other state.
        /// </summary>
        public PTreaExtraReward DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            // The position must go back to zero before read; otherwise read starts at the end of
            // what was just written.
            stream.Position = 0L;
            PTreaExtraReward copy = new PTreaExtraReward();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, times);
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUByte(msdata, num);
            proto_util.writeUByte(msdata, state);
        }

        /// <summary>
        /// The count is a signed 16-bit value, so a zero or negative count reads no items. Items
        /// are appended to p, not put in place of its contents, so pass an empty list to get only
        /// the decoded items.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PTreaExtraReward> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTreaExtraReward item = new PTreaExtraReward();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTreaExtraReward> p)
        {
            // The count is cast to short, so a list with more than 32767 items gives a wrong or
            // negative count while every item is still written, and readLoop will not read them
            // all back.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTreaExtraReward item in p)
            {
                item.write(msdata);
            }
        }
    }

    /// <summary>
    /// Wire layout is goodsId, num, color, in that order. read and write must keep to the same
    /// sequence.
    /// </summary>
    [Serializable]
    public class PTreasureBagDraw : BaseProto
    {
        public uint goodsId;
        public uint num;
        public byte color;

        public void read(MemoryStream msdata)
        {
            goodsId = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
            color = proto_util.readUByte(msdata);
        }

        public PTreasureBagDraw ShallowCopy()
        {
            return (PTreasureBagDraw)MemberwiseClone();
        }

        public PTreasureBagDraw DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTreasureBagDraw copy = new PTreasureBagDraw();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, goodsId);
            proto_util.writeUInt(msdata, num);
            proto_util.writeUByte(msdata, color);
        }

        public static void readLoop(MemoryStream msdata, List<PTreasureBagDraw> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTreasureBagDraw item = new PTreasureBagDraw();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTreasureBagDraw> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTreasureBagDraw item in p)
            {
                item.write(msdata);
            }
        }
    }

    /// <summary>
    /// Wire layout is mapid, grade, energy, energyCost, wave, waveSum. energy and energyCost are
    /// 16-bit unsigned, so each is limited to 0..65535.
    /// </summary>
    [Serializable]
    public class PTrialInfo : BaseProto
    {
        public uint mapid;
        public byte grade;
        public ushort energy;
        public ushort energyCost;
        public byte wave;
        public byte waveSum;

        public void read(MemoryStream msdata)
        {
            mapid = proto_util.readUInt(msdata);
            grade = proto_util.readUByte(msdata);
            energy = proto_util.readUShort(msdata);
            energyCost = proto_util.readUShort(msdata);
            wave = proto_util.readUByte(msdata);
            waveSum = proto_util.readUByte(msdata);
        }

        public PTrialInfo ShallowCopy()
        {
            return (PTrialInfo)MemberwiseClone();
        }

        public PTrialInfo DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTrialInfo copy = new PTrialInfo();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, mapid);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeUShort(msdata, energy);
            proto_util.writeUShort(msdata, energyCost);
            proto_util.writeUByte(msdata, wave);
            proto_util.writeUByte(msdata, waveSum);
        }

        public static void readLoop(MemoryStream msdata, List<PTrialInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrialInfo item = new PTrialInfo();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrialInfo> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrialInfo item in p)
            {
                item.write(msdata);
            }
        }
    }

    /// <summary>
    /// The three lists are created in the constructor, because read fills them through readLoop
    /// calls that add to a list that must already exist.
    /// </summary>
    [Serializable]
    public class PTrump : BaseProto
    {
        public uint trumpId;
        public byte star;
        public byte grade;
        public byte transLvl;
        public ulong fightPoint;
        public uint talentSkill;
        /// <summary>
        /// normalSkills, train and trainTmp go on the wire in this order, each as a count followed
        /// by its items.
        /// </summary>
        public List<uint> normalSkills;
        public List<PKeyValue> train;
        public List<PKeyValue> trainTmp;

        public PTrump()
        {
            normalSkills = new List<uint>();
            train = new List<PKeyValue>();
            trainTmp = new List<PKeyValue>();
        }

        /// <summary>
        /// Reading starts with a checksum check, but write below emits none, so DeepCopy and any
        /// stream made by write go through this check as well.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            // When the checksum check fails, read returns before touching any field, so the object
            // keeps its earlier values and the lists keep their earlier contents; readLoop still
            // adds that item to its list.
            if (!proto_util.IsChecksumValid(msdata))
            {
                return;
            }
            trumpId = proto_util.readUInt(msdata);
            star = proto_util.readUByte(msdata);
            grade = proto_util.readUByte(msdata);
            transLvl = proto_util.readUByte(msdata);
            fightPoint = proto_util.readULong(msdata);
            talentSkill = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, normalSkills);
            PKeyValue.readLoop(msdata, train);
            PKeyValue.readLoop(msdata, trainTmp);
        }

        /// <summary>
        /// The clone shares normalSkills, train and trainTmp with the original, so changing a list
        /// through either object also changes the other. Use DeepCopy for separate lists.
        /// </summary>
        public PTrump ShallowCopy()
        {
            return (PTrump)MemberwiseClone();
        }

        /// <summary>
        /// The copy is built by writing to a stream and reading it back, so it depends on write and
        /// read going through the same fields in the same order and on read's checksum check
        /// accepting what write produced.
        /// </summary>
        public PTrump DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTrump copy = new PTrump();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, trumpId);
            proto_util.writeUByte(msdata, star);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeUByte(msdata, transLvl);
            proto_util.writeULong(msdata, fightPoint);
            proto_util.writeUInt(msdata, talentSkill);
            proto_util.writeLoopUInt(msdata, normalSkills);
            PKeyValue.writeLoop(msdata, train);
            PKeyValue.writeLoop(msdata, trainTmp);
        }

        public static void readLoop(MemoryStream msdata, List<PTrump> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrump item = new PTrump();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrump> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrump item in p)
            {
                item.write(msdata);
            }
        }
    }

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
            stream.Position = 0L;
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
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrumpActive item in p)
            {
                item.write(msdata);
            }
        }
    }

    /// <summary>
    /// Unlike the types above, this class does not derive from BaseProto, but it follows the same
    /// read, write and loop pattern.
    /// </summary>
    [Serializable]
    public class PTrumpMark
    {
        /// <summary>
        /// Wire layout is pos, then a 16-bit markId, then lvl.
        /// </summary>
        public byte pos;
        public ushort markId;
        public byte lvl;

        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
            markId = proto_util.readUShort(msdata);
            lvl = proto_util.readUByte(msdata);
        }

        public PTrumpMark ShallowCopy()
        {
            return (PTrumpMark)MemberwiseClone();
        }

        public PTrumpMark DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTrumpMark copy = new PTrumpMark();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUShort(msdata, markId);
            proto_util.writeUByte(msdata, lvl);
        }

        public static void readLoop(MemoryStream msdata, List<PTrumpMark> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrumpMark item = new PTrumpMark();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrumpMark> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrumpMark item in p)
            {
                item.write(msdata);
            }
        }
    }

    /// <summary>
    /// assistList is written as a count followed by key-value pairs, after set and mainId.
    /// </summary>
    [Serializable]
    public class PTrumpSet
    {
        public byte set;
        public uint mainId;
        public List<PKeyValue> assistList;

        public PTrumpSet()
        {
            assistList = new List<PKeyValue>();
        }

        public void read(MemoryStream msdata)
        {
            set = proto_util.readUByte(msdata);
            mainId = proto_util.readUInt(msdata);
            PKeyValue.readLoop(msdata, assistList);
        }

        /// <summary>
        /// The clone shares assistList with the original.
        /// </summary>
        public PTrumpSet ShallowCopy()
        {
            return (PTrumpSet)MemberwiseClone();
        }

        public PTrumpSet DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTrumpSet copy = new PTrumpSet();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, set);
            proto_util.writeUInt(msdata, mainId);
            PKeyValue.writeLoop(msdata, assistList);
        }

        public static void readLoop(MemoryStream msdata, List<PTrumpSet> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrumpSet item = new PTrumpSet();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrumpSet> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrumpSet item in p)
            {
                item.write(msdata);
            }
        }
    }

    /// <summary>
    /// name starts as an empty string so that write has a value to emit on an object that was never
    /// read.
    /// </summary>
    [Serializable]
    public class PTrumpSetInfo
    {
        public byte set;
        public uint id;
        public uint trumpId;
        public string name;
        public ushort level;
        public byte evolution;
        public byte quality;
        public uint fightPoint;
        public List<uint> skills;
        public PBaseAttr attr;

        public PTrumpSetInfo()
        {
            name = string.Empty;
            skills = new List<uint>();
            attr = new PBaseAttr();
        }

        public void read(MemoryStream msdata)
        {
            set = proto_util.readUByte(msdata);
            id = proto_util.readUInt(msdata);
            trumpId = proto_util.readUInt(msdata);
            // The string sits in the middle of the layout, so the fields after it are found only
            // once readString has consumed exactly the bytes writeString produced.
            name = proto_util.readString(msdata);
            level = proto_util.readUShort(msdata);
            evolution = proto_util.readUByte(msdata);
            quality = proto_util.readUByte(msdata);
            fightPoint = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, skills);
            attr.read(msdata);
        }

        /// <summary>
        /// The clone shares skills and attr with the original. name is an immutable string, so
        /// sharing it does no harm.
        /// </summary>
        public PTrumpSetInfo ShallowCopy()
        {
            return (PTrumpSetInfo)MemberwiseClone();
        }

        public PTrumpSetInfo DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTrumpSetInfo copy = new PTrumpSetInfo();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, set);
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, trumpId);
            proto_util.writeString(msdata, name);
            proto_util.writeUShort(msdata, level);
            proto_util.writeUByte(msdata, evolution);
            proto_util.writeUByte(msdata, quality);
            proto_util.writeUInt(msdata, fightPoint);
            proto_util.writeLoopUInt(msdata, skills);
            attr.write(msdata);
        }

        /// <summary>
        /// Each PTrumpSetInfo is a new object, so its skills list starts empty before read appends
        /// to it.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PTrumpSetInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrumpSetInfo item = new PTrumpSetInfo();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrumpSetInfo> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrumpSetInfo item in p)
            {
                item.write(msdata);
            }
        }
    }
}
