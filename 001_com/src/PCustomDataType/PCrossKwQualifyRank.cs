/*
 * Defines one entry of a cross-server qualifying ranking and its binary form. read and write move
 * seven fields through a MemoryStream via proto_util in one fixed order. readLoop and writeLoop
 * frame a list as a signed short count followed by that many entries. DeepCopy reuses the same
 * path by writing into a scratch stream and reading the bytes back, so any added field has to go
 * into read and write at the same position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PCrossKwQualifyRank : BaseProto
    { 
        public ushort rank;     //排名
        public ulong roleId;     //角色Id
        public string name;     //角色名称
        public byte phase;     //淘汰赛阶段:见PKwPhase
        public uint score;     //分数
        public ushort serverId;     //角色原始服务器ID
        public ulong fight;     //战力

        public PCrossKwQualifyRank()
        {
            this.name = string.Empty;
        }

        /// <summary>
        /// Fields are consumed in exactly the order write emits them; reordering either method
        /// alone shifts every later field on the wire.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            rank = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            phase = proto_util.readUByte(msdata);
            score = proto_util.readUInt(msdata);
            serverId = proto_util.readUShort(msdata);
            fight = proto_util.readULong(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, rank);
            proto_util.writeULong(msdata, roleId);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, phase);
            proto_util.writeUInt(msdata, score);
            proto_util.writeUShort(msdata, serverId);
            proto_util.writeULong(msdata, fight);
        }

        /// <summary>
        /// Appends to p without clearing it; the count is read as a signed short, so zero or a
        /// negative value adds no entries.
        /// </summary>
        public static void readLoop(MemoryStream msdata,List<PCrossKwQualifyRank> p)
        {
            var t = proto_util.readShort(msdata); 
            for (int i = 0; i < t; ++i)
            { 
                PCrossKwQualifyRank v = new PCrossKwQualifyRank();
                v.read(msdata);
                p.Add(v);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PCrossKwQualifyRank> p)
        {
            proto_util.writeShort(msdata, (short)(p.Count));
            foreach (var v in p)
            { 
                v.write(msdata);
            } 
        } 

        public PCrossKwQualifyRank ShallowCopy()
        {
            return (PCrossKwQualifyRank)this.MemberwiseClone();
        }

        public PCrossKwQualifyRank DeepCopy()
        {
            var tmp = new MemoryStream();
            this.write(tmp);
            // write leaves the stream positioned at its end, so the position must be reset to zero
            // before read can see the bytes just written.
            tmp.Position = 0;
            var ret = new PCrossKwQualifyRank();
            ret.read(tmp);
            return ret;
        }
    }
}
