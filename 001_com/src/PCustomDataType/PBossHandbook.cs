/*
 * Carries a record of three unsigned integers (boss id, level, kill count) and moves it through a
 * MemoryStream: read and write keep one field order, readLoop and writeLoop put a short count
 * before a list of records, and DeepCopy round-trips the record through a new stream.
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
    public class PBossHandbook : BaseProto
    {
        //boss id
        public uint id;
        //等级
        public uint lvl;
        //击杀数量
        public uint num;

        ////////////////////////////

        /////////////////////////////////////////////////////
        public void read(MemoryStream msdata)
        {
            // All three fields are read as uint in the order id, lvl, num, matching write.
            id = proto_util.readUInt(msdata);
            lvl = proto_util.readUInt(msdata);
            num = proto_util.readUInt(msdata);
        }
        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, lvl);
            proto_util.writeUInt(msdata, num);
        }
        public static void readLoop(MemoryStream msdata, List<PBossHandbook> p)
        {
            // Elements are appended to p, which is not cleared; a count of zero or less leaves p
            // as it was.
            int len = proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PBossHandbook element = new PBossHandbook();
                element.read(msdata);
                p.Add(element);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PBossHandbook> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PBossHandbook element in p)
                element.write(msdata);
        }

        /// <summary>
        /// 浅复制
        /// </summary>
        /// <returns></returns>
        public PBossHandbook ShallowCopy()
        {
            return (PBossHandbook) this.MemberwiseClone();
        }

        /// <summary>
        /// 深复制
        /// </summary>
        /// <returns></returns>
        public PBossHandbook DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            // Resets the position that write moved to the end, so read sees the data just written.
            stream.Position = 0;
            PBossHandbook p = new PBossHandbook();
            p.read(stream);
            return p;
        }
    }
}
