/*
 * Carries a typed item entry (a type byte, an id and a 64-bit amount) and moves it through a
 * MemoryStream; read and write share one field order, the loop methods put a short count before a
 * list of entries, and DeepCopy round-trips the entry through a new stream.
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
    public class PBottle : BaseProto
    {
        //击杀类型 0-道具 1-武将  2-装备 3-灵石
        public byte type;
        //物品id 类型为3时候忽略
        public ulong n;
        //数量 
        public ulong sum;
        ////////////////////////////

        /////////////////////////////////////////////////////
        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            // n is still read when type is 3, so the field keeps its place in the stream even when
            // its value is ignored.
            n = proto_util.readULong(msdata);
            sum = proto_util.readULong(msdata);
        }
        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, type);
            proto_util.writeULong(msdata, n);
            proto_util.writeULong(msdata, sum);
        }
        public static void readLoop(MemoryStream msdata, List<PBottle> p)
        {
            // Reads the count, then appends that many entries to p without clearing it.
            int len = proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PBottle element = new PBottle();
                element.read(msdata);
                p.Add(element);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PBottle> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PBottle element in p)
                element.write(msdata);
        }

        /// <summary>
        /// 浅复制
        /// </summary>
        /// <returns></returns>
        public PBottle ShallowCopy()
        {
            // All three fields are value types, so this copy shares nothing with the original.
            return (PBottle) this.MemberwiseClone();
        }

        /// <summary>
        /// 深复制
        /// </summary>
        /// <returns></returns>
        public PBottle DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            stream.Position = 0;
            PBottle p = new PBottle();
            p.read(stream);
            return p;
        }
    }
}
