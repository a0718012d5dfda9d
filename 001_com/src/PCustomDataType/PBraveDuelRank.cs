/*
 * Carries one ranking row (section, rank, role id, name, server id and a value) and moves it
 * through a MemoryStream; read and write keep one field order, the loop methods put a short count
 * before a list of rows, and DeepCopy round-trips the row through a new stream.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
using System;
using UnityEngine;
using XLua;

namespace PCustomDataType
{
    [Serializable]
    [Hotfix]
    public class PBraveDuelRank : BaseProto
    {
        public byte section;
        //上榜排名
        public ushort rank;
        //id
        public ulong roleId;
        //姓名
        public string name;
        //服务器id
        public ushort servId;
        //战力
        public uint data;

        public PBraveDuelRank()
        {
            // Starts as an empty string rather than null, so write has a name to send even if read
            // was never called.
            name = string.Empty;
        }

        /////////////////////////////////////////////////////
        public void read(MemoryStream msdata)
        {
            section = proto_util.readUByte(msdata);
            rank = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            // name sits in the middle of the record, so servId and data are read only after the
            // whole string has been read.
            name = proto_util.readString(msdata);
            servId = proto_util.readUShort(msdata);
            data = proto_util.readUInt(msdata);
        }
        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, section);
            proto_util.writeUShort(msdata, rank);
            proto_util.writeULong(msdata, roleId);
            proto_util.writeString(msdata, name);
            proto_util.writeUShort(msdata, servId);
            proto_util.writeUInt(msdata, data);
        }
        public static void readLoop(MemoryStream msdata, List<PBraveDuelRank> p)
        {
            // Appends to p without clearing it; a count of zero or below adds nothing.
            int len = proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PBraveDuelRank element = new PBraveDuelRank();
                element.read(msdata);
                p.Add(element);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PBraveDuelRank> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PBraveDuelRank element in p)
                element.write(msdata);
        }

        /// <summary>
        /// 浅复制
        /// </summary>
        /// <returns></returns>
        public PBraveDuelRank ShallowCopy()
        {
            // The copy shares the name string, which no change can alter because strings are
            // immutable; the other fields are value types.
            return (PBraveDuelRank) this.MemberwiseClone();
        }

        /// <summary>
        /// 深复制
        /// </summary>
        /// <returns></returns>
        public PBraveDuelRank DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PBraveDuelRank p = new PBraveDuelRank();
            p.read(stream);
            return p;
        }
    }
}
