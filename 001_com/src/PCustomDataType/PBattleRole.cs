/*
 * Carries one battle role and moves it through a MemoryStream: read and write handle id, petHp and
 * two nested lists in one fixed order, the loop methods put a short count before a list of these
 * records, and DeepCopy round-trips the record through write and read.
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
    public class PBattleRole
    {
        //id 0-玩家 1,2,3,4-天命
        public ulong id;
        public uint petHp;
        public List<PBaseAttr> role;

        //水晶id
        public List<PTrump> trumpList;

        public PBattleRole()
        {
            // Both lists are created here because read hands them to the nested readLoop calls,
            // which add to them, and write hands them to writeLoop, which reads their Count.
            role = new List<PBaseAttr>();
            trumpList = new List<PTrump>();
        }

        /////////////////////////////////////////////////////
        public void read(MemoryStream msdata)
        {
            // Must match the order in write exactly, or every later field is read from the wrong
            // place in the stream.
            id = proto_util.readULong(msdata);
            petHp = proto_util.readUInt(msdata);
            PBaseAttr.readLoop(msdata, role);
            PTrump.readLoop(msdata, trumpList);
        }
        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeUInt(msdata, petHp);
            PBaseAttr.writeLoop(msdata, role);
            PTrump.writeLoop(msdata, trumpList);
        }
        public static void readLoop(MemoryStream msdata, List<PBattleRole> p)
        {
            // Adds to p without clearing it, so earlier entries stay; a count of zero or below
            // adds nothing.
            int len = proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PBattleRole element = new PBattleRole();
                element.read(msdata);
                p.Add(element);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PBattleRole> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PBattleRole element in p)
                element.write(msdata);
        }

        /// <summary>
        /// 浅复制
        /// </summary>
        /// <returns></returns>
        public PBattleRole ShallowCopy()
        {
            // The copy shares the role and trumpList lists with this instance.
            return (PBattleRole) this.MemberwiseClone();
        }

        /// <summary>
        /// 深复制
        /// </summary>
        /// <returns></returns>
        public PBattleRole DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            this.write(stream);
            // write leaves the position at the end, so reading without this rewind would find no
            // data.
            stream.Position = 0;
            PBattleRole p = new PBattleRole();
            p.read(stream);
            return p;
        }
    }
}
