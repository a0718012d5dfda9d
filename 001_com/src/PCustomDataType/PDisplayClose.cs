/*
 * Pairs a type byte with a list of uint values and serializes them to a MemoryStream, type first
 * and list second, through proto_util's uint list helpers. readLoop and writeLoop frame several
 * such entries with a short count.
 */
using System.Collections.Generic;
using System;
using System.IO;

//type 屏蔽内容列表
namespace PCustomDataType
{
    [Serializable]//屏蔽内容列表
    public class PDisplayClose : Proto.BaseProto
    {
        public byte type; //type 表屏蔽类型1 特效，2模型

        public List<uint> list; //list 具体类型列表

        /// <summary>
        /// list is created here so read has a target to fill and a new instance never holds null.
        /// </summary>
        public PDisplayClose()
        {
            list = new List<uint>();
        }

        public void read(MemoryStream msdata)
        {
            type = Proto.proto_util.readUByte(msdata);
            Proto.proto_util.readLoopUInt(msdata, list);
        }
        public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, type);
            Proto.proto_util.writeLoopUInt(msdata, list);
        }
        public static void readLoop(MemoryStream msdata, List<PDisplayClose> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; i++)
            {
                PDisplayClose value = new PDisplayClose();
                value.read(msdata);
                p.Add(value);
            }
        }
        public static void writeLoop(MemoryStream msdata, List<PDisplayClose> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (var value in p)
                value.write(msdata);
        }
        /// <summary>
        /// The clone shares list with the original, so adding to one shows in the other. DeepCopy
        /// instead reads into the copy's own list.
        /// </summary>
        public PDisplayClose ShallowCopy()
        {
            return (PDisplayClose)this.MemberwiseClone();
        }

        public PDisplayClose DeepCopy()
        {
            MemoryStream memory = new MemoryStream();
            write(memory);

            memory.Position = 0;
            PDisplayClose data = new PDisplayClose();
            data.read(memory);
            return data;
        }
    }
}
