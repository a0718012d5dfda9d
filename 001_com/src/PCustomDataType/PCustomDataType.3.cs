using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PMapPet : BaseProto
    { 
       public ulong roleId;     //主人ID 
        public uint trumpId;
        public byte grade;       //阶级 
        public uint hp;          //血量 
        public uint hpFull;      //满血 
 
//------------------------------- Proto define block begin -------------------------------
        public PMapPet()
        {
        }

        /// <summary>
        /// The field order here must match write. The layout is roleId, trumpId, grade, hp, hpFull.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            trumpId = proto_util.readUInt(msdata);
            grade = proto_util.readUByte(msdata);
            hp = proto_util.readUInt(msdata);
            hpFull = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Same order as read. A change to either method must be made to both.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, roleId);
            proto_util.writeUInt(msdata, trumpId);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeUInt(msdata, hp);
            proto_util.writeUInt(msdata, hpFull);
        }

        /// <summary>
        /// Appends to p, so entries already in the list are kept. A count of zero or below reads no
        /// items and leaves the stream right after the count.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMapPet> p)
        {
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMapPet o = new PMapPet();
                o.read(msdata);
                p.Add(o);
            }
        }

        /// <summary>
        /// Writes the count as a short and then each pet in order. This is the layout that readLoop
        /// expects, for example 2 pets take 2 bytes of count followed by two records.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PMapPet> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMapPet o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// All fields here are value types, so this copy is already independent of the source.
        /// </summary>
        public PMapPet ShallowCopy()
        {
            return (PMapPet)this.MemberwiseClone();
        }
        /// <summary>
        /// Copies by round-tripping through a stream, which gives the same result as ShallowCopy
        /// for this all-value record.
        /// </summary>
        public PMapPet DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PMapPet newData = new PMapPet();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 


namespace PCustomDataType
{
    [Serializable]
    public class PMapRole : BaseProto
    { 
       public ulong id;              // 角色ID 
        public string name;           // 角色名字 
        public byte sex;              // 性别 
        public ushort level;          // 等级 
        public byte job;              // 职业 
        public uint mapId;            // 所在地图 
        public ushort x;              // x坐标 
        public ushort y;              // y坐标 
        public ulong hp;              // 当前血量 
        public ulong hpFull;          // 满血 
        public List<uint> buffList;   // buff数组 
        public uint state;            // 状态 
        public uint weapon;           // 武器 
        public List<uint> titleList;  // 称号列表 
        public byte camp;             // 阵营 
        public byte vip;              // VIP等级 
        public ulong fightPoint;      // 战斗力 
        public uint fashion;          // 时装 
        public byte weaponStar;       // 武器星级 
        public byte fashionStar;      // 衣服觉醒星级 
        public uint wing;             // 翅膀ID 
        public byte wingAwakeLevel;   // 翅膀觉醒等级 
        public List<PMapPet> petList; // 地图宠物 
        public List<PBattleInfo> battleInfo; // 战斗信息 
        public byte guard;            // 1:生命守护被开启 
        public byte loveState;        // 0:无爱情 1:有爱情 
        public ulong loveId;          // 伴侣ID 
        public string loveName;       // 伴侣名字 
        public uint mountId;          // 坐骑模型ID 
        public byte mountGrade;       // 坐骑阶数 
        public uint guildId;          // 所属帮派ID 
        public string guildName;      // 所属帮派名字 
        public byte guildPosition;    // 帮派职位 
        public ushort stageLevel;     // 进阶等级 
        public ushort medal;          // 精元数 
        public byte nameBeautify;     // 名字美化阶级 
        public List<PMapLove> loveInfo; // 伴侣信息，长度为0或者1 
        public byte fameLvl;          // 威名值的等级 
        public uint collect;          // 采集技能ID 
        public uint score;            // 积分
        public uint mountSpeed;       // 88点出的双修座驾个数
        public byte mountStar;        // 88点出的双修座驾的星数
        public ushort suitRefine;     // 套装的精炼值
        public ushort servId;         // 跨服占领全服firstID的serVID 0表示未开启, 非0表示firstID在某服务器上
        public byte achieveLvl;       // 成就等级
        public uint cbPet;           //出战宠 0 表示没有
        public List<PWorkFightSpirit> fightSpirit; // 战魂图像 
        public ushort evil;           // 跨服宣告数据: 邪恶的力量等级 
        public byte campGroup;        // 跨服宣告数据: 阵营号 (第几届)
        public ushort elfId;          // 跨服宣告数据: 精灵模型id 有值时说明创建了精灵 无值为0
        public byte dancerLvl;        // 跨服宣告数据: 精灵跳舞的等级      有值时说明精灵开始跳舞 无值为0
        public List<uint> elfSkill;   // 跨服宣告数据: 精灵可用技能
        public string dancerName;     // 跨服宣告数据: 领舞者名字          有值时说明有领舞者 无值为空
        public byte rebirthMaskLvl;   // 重生面具的等级 

//------------------------------- Proto define block begin -------------------------------
        public PMapRole() 
        { 
            // Every string and list starts filled in rather than null, so read can append into the
            // lists directly and a record that was never read can still be written.
            name  = string.Empty;
            buffList  = new List<uint>();
            titleList  = new List<uint>();
            petList  = new List<PMapPet>();
            battleInfo  = new List<PBattleInfo>();
            loveName  = string.Empty;
            guildName  = string.Empty;
            loveInfo  = new List<PMapLove>();
            fightSpirit  = new List<PWorkFightSpirit>();
            elfSkill  = new List<uint>();
            dancerName  = string.Empty;
        }

        /// <summary>
        /// The stream has no field tags, so this order must match write exactly, field for field
        /// and type for type. Moving, adding or resizing one field here without the same change in
        /// write shifts every later read, from the nested lists onward. Lists are filled by
        /// appending to the ones made in the constructor, so calling read twice on the same object
        /// doubles their contents.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte(msdata);
            level = proto_util.readUShort(msdata);
            job = proto_util.readUByte(msdata);
            mapId = proto_util.readUInt(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
            hp = proto_util.readULong(msdata);
            hpFull = proto_util.readULong(msdata);
            // Fills the existing buffList in place instead of replacing it.
            proto_util.readLoopUInt(msdata, buffList);
            state = proto_util.readUInt(msdata);
            weapon = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, titleList);
            camp = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            fightPoint = proto_util.readULong(msdata);
            fashion = proto_util.readUInt(msdata);
            weaponStar = proto_util.readUByte(msdata);
            fashionStar = proto_util.readUByte(msdata);
            wing = proto_util.readUInt(msdata);
            wingAwakeLevel = proto_util.readUByte(msdata);
            // Pets are read with PMapPet.readLoop, which appends each decoded pet to petList.
            PMapPet.readLoop(msdata, petList);
            PBattleInfo.readLoop(msdata, battleInfo);
            guard = proto_util.readUByte(msdata);
            loveState = proto_util.readUByte(msdata);
            loveId = proto_util.readULong(msdata);
            loveName = proto_util.readString(msdata);
            mountId = proto_util.readUInt(msdata);
            mountGrade = proto_util.readUByte(msdata);
            guildId = proto_util.readUInt(msdata);
            guildName = proto_util.readString(msdata);
            guildPosition = proto_util.readUByte(msdata);
            stageLevel = proto_util.readUShort(msdata);
            medal = proto_util.readUShort(msdata);
            nameBeautify = proto_util.readUByte(msdata);
            // Uses the same count-then-items layout as the other lists, even though loveInfo holds
            // at most one entry.
            PMapLove.readLoop(msdata, loveInfo);
            fameLvl = proto_util.readUByte(msdata);
            collect = proto_util.readUInt(msdata);
            score = proto_util.readUInt(msdata);
            mountSpeed = proto_util.readUInt(msdata);
            mountStar = proto_util.readUByte(msdata);
            suitRefine = proto_util.readUShort(msdata);
            servId = proto_util.readUShort(msdata);
            achieveLvl = proto_util.readUByte(msdata);
            cbPet = proto_util.readUInt(msdata);
            PWorkFightSpirit.readLoop(msdata, fightSpirit);
            evil = proto_util.readUShort(msdata);
            campGroup = proto_util.readUByte(msdata);
            elfId = proto_util.readUShort(msdata);
            dancerLvl = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, elfSkill);
            dancerName = proto_util.readString(msdata);
            rebirthMaskLvl = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// Keep this order identical to read. Each nested list is written as a count followed by
        /// its items, and the reader depends on that layout.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, sex);
            proto_util.writeUShort(msdata, level);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUInt(msdata, mapId);
            proto_util.writeUShort(msdata, x);
            proto_util.writeUShort(msdata, y);
            proto_util.writeULong(msdata, hp);
            proto_util.writeULong(msdata, hpFull);
            proto_util.writeLoopUInt(msdata, buffList);
            proto_util.writeUInt(msdata, state);
            proto_util.writeUInt(msdata, weapon);
            proto_util.writeLoopUInt(msdata, titleList);
            proto_util.writeUByte(msdata, camp);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeULong(msdata, fightPoint);
            proto_util.writeUInt(msdata, fashion);
            proto_util.writeUByte(msdata, weaponStar);
            proto_util.writeUByte(msdata, fashionStar);
            proto_util.writeUInt(msdata, wing);
            proto_util.writeUByte(msdata, wingAwakeLevel);
            PMapPet.writeLoop(msdata, petList);
            PBattleInfo.writeLoop(msdata, battleInfo);
            proto_util.writeUByte(msdata, guard);
            proto_util.writeUByte(msdata, loveState);
            proto_util.writeULong(msdata, loveId);
            proto_util.writeString(msdata, loveName);
            proto_util.writeUInt(msdata, mountId);
            proto_util.writeUByte(msdata, mountGrade);
            proto_util.writeUInt(msdata, guildId);
            proto_util.writeString(msdata, guildName);
            proto_util.writeUByte(msdata, guildPosition);
            proto_util.writeUShort(msdata, stageLevel);
            proto_util.writeUShort(msdata, medal);
            proto_util.writeUByte(msdata, nameBeautify);
            PMapLove.writeLoop(msdata, loveInfo);
            proto_util.writeUByte(msdata, fameLvl);
            proto_util.writeUInt(msdata, collect);
            proto_util.writeUInt(msdata, score);
            proto_util.writeUInt(msdata, mountSpeed);
            proto_util.writeUByte(msdata, mountStar);
            proto_util.writeUShort(msdata, suitRefine);
            proto_util.writeUShort(msdata, servId);
            proto_util.writeUByte(msdata, achieveLvl);
            proto_util.writeUInt(msdata, cbPet);
            PWorkFightSpirit.writeLoop(msdata, fightSpirit);
            proto_util.writeUShort(msdata, evil);
            proto_util.writeUByte(msdata, campGroup);
            proto_util.writeUShort(msdata, elfId);
            proto_util.writeUByte(msdata, dancerLvl);
            proto_util.writeLoopUInt(msdata, elfSkill);
            proto_util.writeString(msdata, dancerName);
            proto_util.writeUByte(msdata, rebirthMaskLvl);
        }

        /// <summary>
        /// Reads a short count and then that many roles, appending them to p without clearing it
        /// first. A count of zero or below adds nothing. Pass an empty list if p should hold only
        /// what is in the stream.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMapRole> p)
        {
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMapRole o = new PMapRole();
                o.read(msdata);
                p.Add(o);
            }
        }

        /// <summary>
        /// The count goes on the wire as a short, so the list must stay within 32767 entries. Each
        /// item is then written in list order, right after the count.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PMapRole> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMapRole o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies references, so the copy shares buffList, titleList, petList,
        /// battleInfo, loveInfo, fightSpirit and elfSkill with the source. Adding to or removing
        /// from one of these lists on either object shows up on the other.
        /// </summary>
        public PMapRole ShallowCopy()
        {
            return (PMapRole)this.MemberwiseClone();
        }
        /// <summary>
        /// Copies by writing this record to a fresh stream and reading it back into a new instance.
        /// The copy therefore gets its own lists and nested pets, battle info, love info and fight
        /// spirit records, and nothing is shared with the source. It stays correct only while read
        /// and write list the same fields in the same order.
        /// </summary>
        public PMapRole DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PMapRole newData = new PMapRole();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 


namespace PCustomDataType
{
    [Serializable]
    public class PMarks : BaseProto
    { 
       public byte pos;     //穿戴位置 
        public ushort markId;     // ID 
        public byte lvl;     //等级 
 
//------------------------------- Proto define block begin -------------------------------
        public PMarks()
        {
        }

        /// <summary>
        /// Reads pos, markId and lvl in that order, the same order that write uses.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
            markId = proto_util.readUShort(msdata);
            lvl = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUShort(msdata, markId);
            proto_util.writeUByte(msdata, lvl);
        }

        /// <summary>
        /// Appends to p and does not clear it. A count of zero or below adds no marks.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMarks> p)
        {
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMarks o = new PMarks();
                o.read(msdata);
                p.Add(o);
            }
        }

        /// <summary>
        /// The count is written as a short, so the list must hold no more than 32767 marks.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PMarks> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarks o in p)
            {
                o.write(msdata);
            }
        }

        public PMarks ShallowCopy()
        {
            return (PMarks)this.MemberwiseClone();
        }
        /// <summary>
        /// The new instance gets only the fields that write sends, which here is all three.
        /// </summary>
        public PMarks DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PMarks newData = new PMarks();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 


namespace PCustomDataType
{
    [Serializable]
    public class PMarriageSeekingHeartbeat : BaseProto
    { 
       public ulong id;            // 角色的id 
        public string name;         // 角色的姓名 
        public byte job;            // 职业 
        public string customIcon;   // OSS上的icon的URL资源 
        public ulong fightPoint;    // 战斗力 
        public uint flower;         // 鲜花数 
        public uint charm;          // 魅力值 

//------------------------------- Proto define block begin -------------------------------
        public PMarriageSeekingHeartbeat() 
        { 
            // Both strings start empty rather than null, so a record that was never read can still
            // be written.
            name  = string.Empty;
            customIcon  = string.Empty;
        }

        /// <summary>
        /// The order must match write. The two strings sit between fixed-size fields, so a string
        /// length that is read wrongly would misalign job, fightPoint, flower and charm.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            fightPoint = proto_util.readULong(msdata);
            flower = proto_util.readUInt(msdata);
            charm = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeString(msdata, customIcon);
            proto_util.writeULong(msdata, fightPoint);
            proto_util.writeUInt(msdata, flower);
            proto_util.writeUInt(msdata, charm);
        }

        /// <summary>
        /// Appends to p and leaves the existing entries alone. A count of zero or below adds
        /// nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMarriageSeekingHeartbeat> p)
        {
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMarriageSeekingHeartbeat o = new PMarriageSeekingHeartbeat();
                o.read(msdata);
                p.Add(o);
            }
        }

        /// <summary>
        /// Writes the count as a short and then each entry. The list must stay within 32767
        /// entries.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PMarriageSeekingHeartbeat> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarriageSeekingHeartbeat o in p)
            {
                o.write(msdata);
            }
        }

        public PMarriageSeekingHeartbeat ShallowCopy()
        {
            return (PMarriageSeekingHeartbeat)this.MemberwiseClone();
        }
        /// <summary>
        /// Copies through a stream. Both strings are rebuilt by read in the new instance.
        /// </summary>
        public PMarriageSeekingHeartbeat DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PMarriageSeekingHeartbeat newData = new PMarriageSeekingHeartbeat();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 


namespace PCustomDataType
{
    [Serializable]
    public class PMarriageSeekingInfo : BaseProto
    { 
       public ulong id;            // 角色的id 
        public string name;         // 角色的姓名 
        public byte job;            // 职业 
        public string customIcon;   // OSS上的icon的URL资源 
        public string note;         // 征婚公告 
        public byte isHeartbeat;    // 是否已心动 
        public uint hot;            // 热度 
        public uint charm;          // 魅力值 

//------------------------------- Proto define block begin -------------------------------
        public PMarriageSeekingInfo() 
        { 
            // All three strings start empty rather than null, so a new record can be written
            // before it is read.
            name  = string.Empty;
            customIcon  = string.Empty;
            note  = string.Empty;
        }

        /// <summary>
        /// The order must match write. Three strings are read in a row, then isHeartbeat, hot and
        /// charm.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            note = proto_util.readString(msdata);
            isHeartbeat = proto_util.readUByte(msdata);
            hot = proto_util.readUInt(msdata);
            charm = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeString(msdata, customIcon);
            proto_util.writeString(msdata, note);
            proto_util.writeUByte(msdata, isHeartbeat);
            proto_util.writeUInt(msdata, hot);
            proto_util.writeUInt(msdata, charm);
        }

        /// <summary>
        /// Appends to p. A count of zero or below adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMarriageSeekingInfo> p)
        {
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMarriageSeekingInfo o = new PMarriageSeekingInfo();
                o.read(msdata);
                p.Add(o);
            }
        }

        /// <summary>
        /// The count is a short, so the list must stay within 32767 entries.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PMarriageSeekingInfo> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarriageSeekingInfo o in p)
            {
                o.write(msdata);
            }
        }

        public PMarriageSeekingInfo ShallowCopy()
        {
            return (PMarriageSeekingInfo)this.MemberwiseClone();
        }
        /// <summary>
        /// Round-trips through a stream, so only the fields handled by write and read are carried
        /// over.
        /// </summary>
        public PMarriageSeekingInfo DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PMarriageSeekingInfo newData = new PMarriageSeekingInfo();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 


namespace PCustomDataType
{
    [Serializable]
    public class PMarryGuest : BaseProto
    { 
       public ulong roleId;   //玩家ID 
        public byte job;       //职业 
        public ushort level;   //等级 
        public string name;    //名字 
        public bool isEnter;   //是否进入婚宴 

//------------------------------- Proto define block begin -------------------------------
        public PMarryGuest()
        {
            // The name starts empty rather than null, so a guest that was never read can still be
            // written.
            name = string.Empty;
        }

        /// <summary>
        /// The order must match write. isEnter is last and goes through readBool, the only bool
        /// field among these records.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            job = proto_util.readUByte(msdata);
            level = proto_util.readUShort(msdata);
            name = proto_util.readString(msdata);
            isEnter = proto_util.readBool(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, roleId);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, level);
            proto_util.writeString(msdata, name);
            proto_util.writeBool(msdata, isEnter);
        }

        /// <summary>
        /// Appends guests to p without clearing it. A count of zero or below reads no guests.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMarryGuest> p)
        {
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMarryGuest o = new PMarryGuest();
                o.read(msdata);
                p.Add(o);
            }
        }

        /// <summary>
        /// The count is written as a short, so the list must stay within 32767 guests.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PMarryGuest> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarryGuest o in p)
            {
                o.write(msdata);
            }
        }

        public PMarryGuest ShallowCopy()
        {
            return (PMarryGuest)this.MemberwiseClone();
        }
        /// <summary>
        /// Round-trips through a stream to make an independent copy.
        /// </summary>
        public PMarryGuest DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PMarryGuest newData = new PMarryGuest();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 
