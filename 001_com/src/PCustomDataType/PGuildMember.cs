/*
 * Describes one guild member (id, name, level, job, vip, position, devotion, total devotion, last
 * logout time and a silk-road count) and moves it through the proto_util stream format. read and
 * write walk the ten fields in one shared order. The stream has no field markers, so a mismatch in
 * order would make every later field read the wrong bytes. readLoop and writeLoop frame a list
 * with a short count. ShallowCopy clones with MemberwiseClone, and DeepCopy writes and then reads
 * through a fresh MemoryStream.
 */
using System;
using System.Collections.Generic;
using Proto;

// < <GenerateNetProtocol>
namespace PCustomDataType
{

    /// <summary>
    /// 公会成员
    /// </summary>
    [Serializable]
    public class PGuildMember : BaseProto
    {
        /// <summary>
        /// Id，作为唯一标识
        /// </summary>
        public ulong id;

        /// <summary>
        /// 角色名字
        /// </summary>
        public string name;

        /// <summary>
        /// 角色等级
        /// </summary>
        public ushort lvl;

        /// <summary>
        /// 角色职业
        /// </summary>
        public byte job;

        /// <summary>
        /// 角色vip等级
        /// </summary>
        public byte vip;

        /// <summary>
        /// 职位：userId为0代表该位置为空
        /// </summary>
        public byte position;

        /// <summary>
        /// 公会贡献
        /// </summary>
        public uint devotion;

        /// <summary>
        /// 公会贡献
        /// </summary>
        public uint totalDevotion;

        /// <summary>
        /// 上次登出时间
        /// </summary>
        public uint lastLogoutTime;

        /// <summary>
        /// 丝绸之路掠夺次数
        /// </summary>
        public byte silkRoadsForHelp;

        /// <summary>
        /// Reads in the same sequence write uses, from the 64-bit id to silkRoadsForHelp, and
        /// leaves the stream just past this member, where the next record in a list begins.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            lvl = proto_util.readUShort(msdata);
            job = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            position = proto_util.readUByte(msdata);
            devotion = proto_util.readUInt(msdata);
            totalDevotion = proto_util.readUInt(msdata);
            lastLogoutTime = proto_util.readUInt(msdata);
            silkRoadsForHelp = proto_util.readUByte(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeUByte(msdata, position);
            proto_util.writeUInt(msdata, devotion);
            proto_util.writeUInt(msdata, totalDevotion);
            proto_util.writeUInt(msdata, lastLogoutTime);
            proto_util.writeUByte(msdata, silkRoadsForHelp);
        }

        /// <summary>
        /// Each element is a new PGuildMember filled by read, so the list gets separate objects;
        /// for example, a count of 2 reads two full member records back to back.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, List<PGuildMember> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGuildMember v = new PGuildMember();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildMember> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PGuildMember v in p)
            {
                v.write(msdata);
            }
        }

        /// <summary>
        /// name starts empty; the other nine fields default to zero.
        /// </summary>
        public PGuildMember()
        {
            name = string.Empty;
        }

        public PGuildMember ShallowCopy()
        {
            return (PGuildMember) MemberwiseClone();
        }

        /// <summary>
        /// The copy has the values this object held when write ran; later changes to this object do
        /// not reach it.
        /// </summary>
        public PGuildMember DeepCopy()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PGuildMember ret = new PGuildMember();
            ret.read(stream);
            return ret;
        }
    }

}
// > <GenerateNetProtocol>
