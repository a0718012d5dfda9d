/*
 * Holds a fuller snapshot of one role and moves it through a MemoryStream: id, map position, a
 * PBaseAttr block, skill and refinement id lists, equipped look with star and awakening levels,
 * and a list of PTrumpSetInfo. read and write visit the same fields in the same order. They
 * delegate the nested block to PBaseAttr, the uint lists to proto_util's list helpers and the last
 * list to PTrumpSetInfo's loop methods. readLoop and writeLoop add a short count prefix, and
 * DeepCopy round-trips through a new stream.
 */
using System.Collections.Generic;
using System;
using System.IO;

//type 塔防一路人快照
namespace PCustomDataType
{
    [Serializable]//塔防一路人快照
    public class PDefendTeammateAllInfo
    {
        public ulong roleId; //roleId id

        public ushort posX; //posX x坐标

        public ushort posY; //posY y坐标

        public PBaseAttr role; //role 属性

        public List<uint> skills; //skills 技能

        public List<uint> skillRefine; //skillRefine 洗练

        public uint weapon; //weapon 武器id

        public uint fashion; //fashion 时装id

        public byte weaponStar; //weaponStar 武器升星

        public byte fashionStar; //fashionStar 时装升星

        public uint wing; //wing 翅膀

        public byte wingAwakeLevel; //wingAwakeLevel 翅膀觉醒等级

        public List<PTrumpSetInfo> trumpList; //trumpList 打宝系统

        /// <summary>
        /// role must be an existing object because read and write call methods on it. If role is
        /// set to null, both throw a NullReferenceException.
        /// </summary>
        public PDefendTeammateAllInfo()
        {
            role = new PBaseAttr();
            skills = new List<uint>();
            skillRefine = new List<uint>();
            trumpList = new List<PTrumpSetInfo>();
        }

        /// <summary>
        /// posX and posY are read as unsigned shorts, so coordinates lie in 0 to 65535. skills and
        /// skillRefine are two separate lists read back to back, each by its own call, so their
        /// order here must match write.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleId = Proto.proto_util.readULong(msdata);
            posX = Proto.proto_util.readUShort(msdata);
            posY = Proto.proto_util.readUShort(msdata);
            role.read(msdata);
            Proto.proto_util.readLoopUInt(msdata, skills);
            Proto.proto_util.readLoopUInt(msdata, skillRefine);
            weapon = Proto.proto_util.readUInt(msdata);
            fashion = Proto.proto_util.readUInt(msdata);
            weaponStar = Proto.proto_util.readUByte(msdata);
            fashionStar = Proto.proto_util.readUByte(msdata);
            wing = Proto.proto_util.readUInt(msdata);
            wingAwakeLevel = Proto.proto_util.readUByte(msdata);
            PTrumpSetInfo.readLoop(msdata, trumpList);
        }
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeULong(msdata, roleId);
            Proto.proto_util.writeUShort(msdata, posX);
            Proto.proto_util.writeUShort(msdata, posY);
            role.write(msdata);
            Proto.proto_util.writeLoopUInt(msdata, skills);
            Proto.proto_util.writeLoopUInt(msdata, skillRefine);
            Proto.proto_util.writeUInt(msdata, weapon);
            Proto.proto_util.writeUInt(msdata, fashion);
            Proto.proto_util.writeUByte(msdata, weaponStar);
            Proto.proto_util.writeUByte(msdata, fashionStar);
            Proto.proto_util.writeUInt(msdata, wing);
            Proto.proto_util.writeUByte(msdata, wingAwakeLevel);
            PTrumpSetInfo.writeLoop(msdata, trumpList);
        }
        /// <summary>
        /// For example, a count of 2 makes two new instances, each reading its own full field
        /// sequence. Both are appended after anything already in p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDefendTeammateAllInfo> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PDefendTeammateAllInfo value = new PDefendTeammateAllInfo();
                value.read(msdata);
                p.Add(value);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDefendTeammateAllInfo> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var value in p)
                value.write(msdata);
        }
        /// <summary>
        /// The clone shares role, both uint lists and trumpList with this object, so editing any of
        /// them through one changes the other. DeepCopy gives each copy its own.
        /// </summary>
        public PDefendTeammateAllInfo ShallowCopy()
        {
            return (PDefendTeammateAllInfo)this.MemberwiseClone();
        }

        public PDefendTeammateAllInfo DeepCopy()
        {
            MemoryStream memory = new MemoryStream();
            write(memory);

            memory.Position = 0;
            PDefendTeammateAllInfo data = new PDefendTeammateAllInfo();
            data.read(memory);
            return data;
        }
    }
}
