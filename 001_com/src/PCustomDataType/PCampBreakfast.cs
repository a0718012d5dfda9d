/*
 * Carries a camp entry (camp, rank, sign-in count and per-person reward) and moves it through a
 * MemoryStream: read and write use one field order, readLoop and writeLoop put a short count
 * before a list of entries, and DeepCopy copies by writing to a fresh stream and reading it back.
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
    public class PCampBreakfast : BaseProto
    {
        //阵营
        public byte camp;
        //排名
        public ushort orderNum;
        //签到人数
        public ushort signNum;
        //单人奖励
        public uint perReward;

        ////////////////////////////

        /////////////////////////////////////////////////////
        public void read(MemoryStream msdata)
        {
            // The order camp, orderNum, signNum, perReward must match write exactly.
            camp = proto_util.readUByte(msdata);
            orderNum = proto_util.readUShort(msdata);
            signNum = proto_util.readUShort(msdata);
            perReward = proto_util.readUInt(msdata);
        }
        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, camp);
            proto_util.writeUShort(msdata, orderNum);
            proto_util.writeUShort(msdata, signNum);
            proto_util.writeUInt(msdata, perReward);
        }
        public static void readLoop(MemoryStream msdata, List<PCampBreakfast> p)
        {
            int len = proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PCampBreakfast element = new PCampBreakfast();
                element.read(msdata);
                p.Add(element);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PCampBreakfast> p)
        {
            // An empty list writes only the count 0, which readLoop reads back as no entries.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PCampBreakfast element in p)
                element.write(msdata);
        }

        /// <summary>
        /// 浅复制
        /// </summary>
        /// <returns></returns>
        public PCampBreakfast ShallowCopy()
        {
            // All four fields are value types, so the clone is independent.
            return (PCampBreakfast) this.MemberwiseClone();
        }

        /// <summary>
        /// 深复制
        /// </summary>
        /// <returns></returns>
        public PCampBreakfast DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            // Rewinds to the start, because write leaves the position at the end, where read would
            // find nothing.
            stream.Position = 0;
            PCampBreakfast p = new PCampBreakfast();
            p.read(stream);
            return p;
        }
    }
}
