/*
 * Holds a daily goal's id, state byte and progress value and serializes them through proto_util as
 * a byte, a byte and a uint, in the same order for read and write. readLoop and writeLoop handle
 * lists behind a short count, and DeepCopy round-trips the goal through a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PDailyGoal : BaseProto
    { 
        public byte id;     //目标id
        public byte state;     //进度条状态：0进度不足，1已领取
        public uint value;     //进度条当前值

        public PDailyGoal()
        {
        }

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
            value = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, id);
            proto_util.writeUByte(msdata, state);
            proto_util.writeUInt(msdata, value);
        }

        public static void readLoop(MemoryStream msdata,List<PDailyGoal> p)
        {
            // A count of zero or less leaves p unchanged; entries are appended after whatever p
            // already holds.
            var t = proto_util.readShort(msdata); 
            for (int i = 0; i < t; ++i)
            { 
                PDailyGoal v = new PDailyGoal();
                v.read(msdata);
                p.Add(v);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDailyGoal> p)
        {
            proto_util.writeShort(msdata, (short)(p.Count));
            foreach (var v in p)
            { 
                v.write(msdata);
            } 
        } 

        /// <summary>
        /// With only value-type fields, MemberwiseClone already yields a fully independent copy.
        /// </summary>
        public PDailyGoal ShallowCopy()
        {
            return (PDailyGoal)this.MemberwiseClone();
        }

        public PDailyGoal DeepCopy()
        {
            var tmp = new MemoryStream();
            this.write(tmp);
            tmp.Position = 0;
            var ret = new PDailyGoal();
            ret.read(tmp);
            return ret;
        }
    }
}
