/*
 * Holds one entry of a cross-server duel ranking and converts it to and from a MemoryStream
 * through proto_util. read and write share a fixed order of five fields. The static loop methods
 * handle lists framed by a leading 16-bit count. DeepCopy round-trips the entry through a scratch
 * stream to build an independent copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PCrossPvpDuelRank : BaseProto
    { 
        public ushort rank;     //排名
        public ulong roleId;     //角色Id
        public string name;     //角色名称
        public uint score;     //分数
        public ushort serverId;     //角色原始服务器ID

        /// <summary>
        /// Starting name at empty rather than null gives a new entry a defined string value before
        /// any read.
        /// </summary>
        public PCrossPvpDuelRank()
        {
            this.name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            rank = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            score = proto_util.readUInt(msdata);
            serverId = proto_util.readUShort(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, rank);
            proto_util.writeULong(msdata, roleId);
            proto_util.writeString(msdata, name);
            proto_util.writeUInt(msdata, score);
            proto_util.writeUShort(msdata, serverId);
        }

        public static void readLoop(MemoryStream msdata,List<PCrossPvpDuelRank> p)
        {
            var t = proto_util.readShort(msdata); 
            for (int i = 0; i < t; ++i)
            { 
                PCrossPvpDuelRank v = new PCrossPvpDuelRank();
                v.read(msdata);
                p.Add(v);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PCrossPvpDuelRank> p)
        {
            proto_util.writeShort(msdata, (short)(p.Count));
            foreach (var v in p)
            { 
                v.write(msdata);
            } 
        } 

        /// <summary>
        /// MemberwiseClone copies field values; since the only reference field is an immutable
        /// string, the clone shares nothing mutable with the original.
        /// </summary>
        public PCrossPvpDuelRank ShallowCopy()
        {
            return (PCrossPvpDuelRank)this.MemberwiseClone();
        }

        public PCrossPvpDuelRank DeepCopy()
        {
            var tmp = new MemoryStream();
            this.write(tmp);
            tmp.Position = 0;
            var ret = new PCrossPvpDuelRank();
            ret.read(tmp);
            return ret;
        }
    }
}
