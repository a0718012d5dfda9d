/*
 * Carries the state of a wedding between two players, A and B, plus a start time and an
 * in-progress flag. Each player has an id, a name, a job byte and a custom icon string. read and
 * write walk all ten fields in one shared order through proto_util, with the A fields preceding
 * the B fields on both sides. readLoop and writeLoop frame lists with a 16-bit count, and DeepCopy
 * rebuilds the object by writing it to a scratch stream and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PCurrentWedding : BaseProto
    { 
        public uint time;     //婚礼开始时间
        public bool isGoing;     //当前是否有婚礼进行中
        public ulong ridA;     //发起者A玩家id
        public string nameA;     //A玩家名称
        public byte jobA;     //A玩家职业
        public string customIconA;     //自定义头像 如果有
        public ulong ridB;     //接受者B玩家id
        public string nameB;     //B玩家名称
        public byte jobB;     //B玩家职业
        public string customIconB;     //自定义头像 如果有

        /// <summary>
        /// All four string fields start as empty rather than null, so an instance that never went
        /// through read still holds string values when written.
        /// </summary>
        public PCurrentWedding()
        {
            this.nameA = string.Empty;
            this.customIconA = string.Empty;
            this.nameB = string.Empty;
            this.customIconB = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            time = proto_util.readUInt(msdata);
            isGoing = proto_util.readBool(msdata);
            ridA = proto_util.readULong(msdata);
            nameA = proto_util.readString(msdata);
            jobA = proto_util.readUByte(msdata);
            customIconA = proto_util.readString(msdata);
            ridB = proto_util.readULong(msdata);
            nameB = proto_util.readString(msdata);
            jobB = proto_util.readUByte(msdata);
            customIconB = proto_util.readString(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, time);
            proto_util.writeBool(msdata, isGoing);
            proto_util.writeULong(msdata, ridA);
            proto_util.writeString(msdata, nameA);
            proto_util.writeUByte(msdata, jobA);
            proto_util.writeString(msdata, customIconA);
            proto_util.writeULong(msdata, ridB);
            proto_util.writeString(msdata, nameB);
            proto_util.writeUByte(msdata, jobB);
            proto_util.writeString(msdata, customIconB);
        }

        public static void readLoop(MemoryStream msdata,List<PCurrentWedding> p)
        {
            var t = proto_util.readShort(msdata); 
            for (int i = 0; i < t; ++i)
            { 
                PCurrentWedding v = new PCurrentWedding();
                v.read(msdata);
                p.Add(v);
            }
        }
        /// <summary>
        /// The count written is p.Count cast to short, and readLoop reads it back as a short, so
        /// both sides agree on a signed 16-bit prefix.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PCurrentWedding> p)
        {
            proto_util.writeShort(msdata, (short)(p.Count));
            foreach (var v in p)
            { 
                v.write(msdata);
            } 
        } 

        public PCurrentWedding ShallowCopy()
        {
            return (PCurrentWedding)this.MemberwiseClone();
        }

        public PCurrentWedding DeepCopy()
        {
            var tmp = new MemoryStream();
            this.write(tmp);
            tmp.Position = 0;
            var ret = new PCurrentWedding();
            ret.read(tmp);
            return ret;
        }
    }
}
