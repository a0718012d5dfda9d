/*
 * A role as the map shows it, carried as one flat record: read and write walk its fields in the
 * same fixed order, with lists of uints, pets, battle info, partners and fight spirits nested at
 * set points. readLoop and writeLoop frame a list of roles behind a 16-bit count, and DeepCopy
 * round-trips one role through a stream. The constructor gives every string an empty value and
 * every list a fresh instance before read runs, so read can append into them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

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
        /// <summary>
        /// x and y are unsigned 16-bit, so a coordinate lies between 0 and 65535.
        /// </summary>
        public ushort x;              // x坐标 
        public ushort y;              // y坐标 
        /// <summary>
        /// hp and hpFull are 64-bit here, while the pet record carries its hp and hpFull as 32-bit
        /// values.
        /// </summary>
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
        /// <summary>
        /// Filled by PMapPet.readLoop, which adds to the list without clearing it.
        /// </summary>
        public List<PMapPet> petList; // 地图宠物 
        public List<PBattleInfo> battleInfo; // 战斗信息 
        /// <summary>
        /// These flags are whole bytes; read stores whatever byte arrives, so values other than 0
        /// or 1 pass through unchanged.
        /// </summary>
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
            // Strings start empty rather than null, so code reading name, loveName, guildName or
            // dancerName on a role that was never read gets an empty string.
            name  = string.Empty;
            // Every list is created here because read hands them straight to the list readers,
            // which add to them; PMapPet.readLoop calls Add on its list, so a null petList would
            // throw there.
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
        /// The order of these calls is the wire layout; it must match write call for call, and
        /// inserting, dropping or reordering one field shifts every value read after it.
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
            // Lists sit in the middle of the record, so where every later scalar starts depends on
            // how many bytes each earlier list consumed.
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
            // Appends the pets to the existing petList; calling read a second time on the same
            // role adds them after those already there.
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
            // The last field read; the stream position after it is where the next role of a
            // readLoop list begins.
            rebirthMaskLvl = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// Mirror of read, with the same fields, types and order, which is what lets DeepCopy's
        /// round trip reproduce every field.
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
        /// Reads roles one after another from the same stream, each read starting where the
        /// previous role ended.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMapRole> p)
        {
            // The count is a signed 16-bit value; zero or a negative count adds nothing to p.
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMapRole o = new PMapRole();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMapRole> p)
        {
            // The cast keeps only the low 16 bits of p.Count, so the prefix matches the list only
            // while it holds at most 32767 roles.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMapRole o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies field values, so the clone shares every List with this role:
        /// adding a buff or a pet through one shows up in the other.
        /// </summary>
        public PMapRole ShallowCopy()
        {
            return (PMapRole)this.MemberwiseClone();
        }
        /// <summary>
        /// Writes this role into a fresh stream, rewinds to 0 so read starts at id, then reads into
        /// a new role whose lists were built by its own constructor, so changing one copy's lists
        /// leaves the other's alone.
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
} 
