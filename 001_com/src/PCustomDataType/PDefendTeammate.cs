/*
 * Holds a role's display snapshot and moves it through a MemoryStream: level, job, sex, vip, fight
 * point, equipped weapon, fashion and wing with their star and awakening levels, and a list of
 * PTrumpSnapshot entries. read and write walk the same fields in the same order and end with the
 * nested list, which they hand to PTrumpSnapshot's own loop methods. readLoop and writeLoop wrap
 * single records in a short count prefix, and DeepCopy reuses write and read as a round trip.
 */
using System.Collections.Generic;
using System;
using System.IO;

//type 各路遣散选择结果上传
namespace PCustomDataType
{
    [Serializable]//各路遣散选择结果上传
    public class PDefendTeammate : Proto.BaseProto
    {
        public ulong roleId; //roleId id

        public ushort level; //level 等级

        public byte job; //job 职业

        public byte sex; //sex 性别

        public byte vip; //vip svip

        public ulong fightPoint; //fightPoint 战力

        public byte flag; //flag 是否是潮汐玩家, 0, 1, 2

        public string name; //name 名称

        public uint weapon; //weapon 武器id 没有穿0

        public uint fashion; //fashion 时装id 没有穿0

        public byte weaponStar; //weaponStar 武器升级

        public byte fashionStar; //fashionStar 时装升星

        public uint wing; //wing 翅膀

        public byte wingAwakeLevel; //wingAwakeLevel 翅膀觉醒等级

        public List<PTrumpSnapshot> trumpList; //trumpList 打宝快照

        /// <summary>
        /// name and trumpList start non-null so that read has a list to pass to
        /// PTrumpSnapshot.readLoop, and a new instance never holds null references.
        /// </summary>
        public PDefendTeammate()
        {
            name = string.Empty;
            trumpList = new List<PTrumpSnapshot>();
        }

        /// <summary>
        /// The order here is the wire layout: roleId, level, job, sex, vip, fightPoint, flag, name,
        /// weapon, fashion, the two star bytes, wing, wingAwakeLevel, then the snapshot list.
        /// Inserting or reordering a field shifts every later one and must be mirrored in write.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleId = Proto.proto_util.readULong(msdata);
            level = Proto.proto_util.readUShort(msdata);
            job = Proto.proto_util.readUByte(msdata);
            sex = Proto.proto_util.readUByte(msdata);
            vip = Proto.proto_util.readUByte(msdata);
            fightPoint = Proto.proto_util.readULong(msdata);
            flag = Proto.proto_util.readUByte(msdata);
            name = Proto.proto_util.readString(msdata);
            weapon = Proto.proto_util.readUInt(msdata);
            fashion = Proto.proto_util.readUInt(msdata);
            weaponStar = Proto.proto_util.readUByte(msdata);
            fashionStar = Proto.proto_util.readUByte(msdata);
            wing = Proto.proto_util.readUInt(msdata);
            wingAwakeLevel = Proto.proto_util.readUByte(msdata);
            PTrumpSnapshot.readLoop(msdata, trumpList);
        }
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeULong(msdata, roleId);
            Proto.proto_util.writeUShort(msdata, level);
            Proto.proto_util.writeUByte(msdata, job);
            Proto.proto_util.writeUByte(msdata, sex);
            Proto.proto_util.writeUByte(msdata, vip);
            Proto.proto_util.writeULong(msdata, fightPoint);
            Proto.proto_util.writeUByte(msdata, flag);
            Proto.proto_util.writeString(msdata, name);
            Proto.proto_util.writeUInt(msdata, weapon);
            Proto.proto_util.writeUInt(msdata, fashion);
            Proto.proto_util.writeUByte(msdata, weaponStar);
            Proto.proto_util.writeUByte(msdata, fashionStar);
            Proto.proto_util.writeUInt(msdata, wing);
            Proto.proto_util.writeUByte(msdata, wingAwakeLevel);
            PTrumpSnapshot.writeLoop(msdata, trumpList);
        }
        /// <summary>
        /// Appends to p rather than replacing its contents. Each element is a new instance, so each
        /// one gets its own trumpList.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDefendTeammate> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PDefendTeammate value = new PDefendTeammate();
                value.read(msdata);
                p.Add(value);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDefendTeammate> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var value in p)
                value.write(msdata);
        }
        /// <summary>
        /// MemberwiseClone copies field values, so the clone shares the same trumpList object, and
        /// changes to that list show in both.
        /// </summary>
        public PDefendTeammate ShallowCopy()
        {
            return (PDefendTeammate)this.MemberwiseClone();
        }

        /// <summary>
        /// The copy is built with the constructor, so read fills a new trumpList instead of the
        /// original. Resetting the position to 0 lets read start at the first field written.
        /// </summary>
        public PDefendTeammate DeepCopy()
        {
            MemoryStream memory = new MemoryStream();
            write(memory);

            memory.Position = 0;
            PDefendTeammate data = new PDefendTeammate();
            data.read(memory);
            return data;
        }
    }
}
