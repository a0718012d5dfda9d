/*
 * Serializes one player entry of a damage ranking to and from a MemoryStream, field by field in a
 * fixed order, and handles lists of such entries behind a leading count. read and write must visit
 * the fields in the same order and with the same widths, because nothing in the stream marks where
 * one field ends. DeepCopy depends on exactly that round trip.
 */
using System.Collections.Generic;
using System;
using System.IO;

//type 伤害榜中的玩家信息
namespace PCustomDataType
{
    [Serializable]//伤害榜中的玩家信息
    public class PDamageRankRole : Proto.BaseProto
    {
        public ulong id; //id 可进行聊天等操作

        public ulong totalDamage; //totalDamage 总伤害

        public byte vip; //vip vip登记

        public string name; //name 名字

        public PDamageRankRole()
        {
            name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            id = Proto.proto_util.readULong(msdata);
            totalDamage = Proto.proto_util.readULong(msdata);
            vip = Proto.proto_util.readUByte(msdata);
            name = Proto.proto_util.readString(msdata);
        }
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeULong(msdata, id);
            Proto.proto_util.writeULong(msdata, totalDamage);
            Proto.proto_util.writeUByte(msdata, vip);
            Proto.proto_util.writeString(msdata, name);
        }
        /// <summary>
        /// Reads a short count, then that many entries, and appends them to p without clearing it
        /// first. A zero or negative count adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PDamageRankRole> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PDamageRankRole value = new PDamageRankRole();
                value.read(msdata);
                p.Add(value);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDamageRankRole> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var value in p)
                value.write(msdata);
        }
        public PDamageRankRole ShallowCopy()
        {
            return (PDamageRankRole)this.MemberwiseClone();
        }

        /// <summary>
        /// Writes this object into a fresh stream, rewinds it and reads it into a new instance. The
        /// reset to position 0 is needed because write leaves the position at the end, where read
        /// would find nothing.
        /// </summary>
        public PDamageRankRole DeepCopy()
        {
            MemoryStream memory = new MemoryStream();
            write(memory);

            memory.Position = 0;
            PDamageRankRole data = new PDamageRankRole();
            data.read(memory);
            return data;
        }
    }
}
