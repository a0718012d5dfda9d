/*
 * Represents one row of a damage ranking (rank, role id, level, job, vip, name and total damage)
 * and converts it to and from the proto_util byte stream. Field order in read and write is
 * identical and must stay that way; adding a field to one method without the other shifts every
 * later value. readLoop fills a list the caller supplies after reading a short count, and
 * writeLoop emits the matching count. DeepCopy reuses this read and write pair.
 */
using System;
using System.Collections.Generic;
using Proto;

// < <GenerateNetProtocol>
namespace PCustomDataType
{

    /// <summary>
    /// 世界Boss排行，物理类型
    /// </summary>
    [Serializable]
    public class PGuildBossRank : BaseProto
    {
        /// <summary>
        /// 排名
        /// </summary>
        public ushort rank;

        /// <summary>
        /// 玩家Id
        /// </summary>
        public ulong roleId;

        /// <summary>
        /// 等级
        /// </summary>
        public ushort level;

        /// <summary>
        /// 职业 0-6
        /// </summary>
        public byte job;

        /// <summary>
        /// 玩家vip
        /// </summary>
        public byte vip;

        /// <summary>
        /// 姓名
        /// </summary>
        public string name;

        /// <summary>
        /// 总伤害
        /// </summary>
        public uint damage;

        public void read(System.IO.MemoryStream msdata)
        {
            rank = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            level = proto_util.readUShort(msdata);
            job = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            // name is the only string here and damage follows it, so damage is read correctly only
            // if readString consumes exactly the bytes writeString produced.
            name = proto_util.readString(msdata);
            damage = proto_util.readUInt(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, rank);
            proto_util.writeULong(msdata, roleId);
            proto_util.writeUShort(msdata, level);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeString(msdata, name);
            proto_util.writeUInt(msdata, damage);
        }

        public static void readLoop(System.IO.MemoryStream msdata, List<PGuildBossRank> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGuildBossRank v = new PGuildBossRank();
                v.read(msdata);
                p.Add(v);
            }
        }

        /// <summary>
        /// For example, a list of three ranks is written as the short 3 followed by three records
        /// in list order, and readLoop appends them back in that same order.
        /// </summary>
        public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildBossRank> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PGuildBossRank v in p)
            {
                v.write(msdata);
            }
        }

        /// <summary>
        /// Only name needs a starting value; the numeric fields already default to zero.
        /// </summary>
        public PGuildBossRank()
        {
            name = string.Empty;
        }

        public PGuildBossRank ShallowCopy()
        {
            return (PGuildBossRank) MemberwiseClone();
        }

        public PGuildBossRank DeepCopy()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PGuildBossRank ret = new PGuildBossRank();
            ret.read(stream);
            return ret;
        }
    }

}
// > <GenerateNetProtocol>
