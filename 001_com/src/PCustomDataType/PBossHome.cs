/*
 * Pairs a boss id with a one-byte state and moves the pair through a MemoryStream; the loop
 * methods put a short count before a list of pairs, and DeepCopy copies by writing and then
 * reading back.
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
    public class PBossHome : BaseProto
    {
        //BossId
        public uint bossId;
        //状态 0-已经挑战 1-可挑战 2-未开启
        public byte state;
        ////////////////////////////

        /////////////////////////////////////////////////////
        public void read(MemoryStream msdata)
        {
            // bossId is read before state, the same order write uses; swapping either side
            // corrupts every later record in a list.
            bossId = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);
        }
        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, bossId);
            proto_util.writeUByte(msdata, state);
        }
        public static void readLoop(MemoryStream msdata, List<PBossHome> p)
        {
            int len = proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PBossHome element = new PBossHome();
                element.read(msdata);
                p.Add(element);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PBossHome> p)
        {
            // The count is written before the elements so readLoop knows how many to read.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PBossHome element in p)
                element.write(msdata);
        }

        /// <summary>
        /// 浅复制
        /// </summary>
        /// <returns></returns>
        public PBossHome ShallowCopy()
        {
            // Both fields are value types, so the clone is independent.
            return (PBossHome) this.MemberwiseClone();
        }

        /// <summary>
        /// 深复制
        /// </summary>
        /// <returns></returns>
        public PBossHome DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            // Needed because write leaves the stream at its end.
            stream.Position = 0;
            PBossHome p = new PBossHome();
            p.read(stream);
            return p;
        }
    }
}
