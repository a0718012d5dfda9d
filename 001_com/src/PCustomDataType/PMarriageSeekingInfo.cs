/*
 * Holds one marriage-seeking listing entry and moves it to and from a MemoryStream as fixed-order
 * binary fields through proto_util. read and write visit the same eight fields in the same order,
 * and that order is the whole wire contract. readLoop and writeLoop frame a list as a short count
 * followed by that many records. DeepCopy reuses write and then read to clone an instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PMarriageSeekingInfo : BaseProto
    { 
       public ulong id;            // 角色的id 
        public string name;         // 角色的姓名 
        public byte job;            // 职业 
        public string customIcon;   // OSS上的icon的URL资源 
        public string note;         // 征婚公告 
        public byte isHeartbeat;    // 是否已心动 
        public uint hot;            // 热度 
        public uint charm;          // 魅力值 

//------------------------------- Proto define block begin -------------------------------
        public PMarriageSeekingInfo() 
        { 
            // Strings start empty rather than null, so an instance that was never read still has a
            // value in every string it writes.
            name  = string.Empty;
            customIcon  = string.Empty;
            note  = string.Empty;
        }

        /// <summary>
        /// Field order here must match write exactly; moving or inserting one field shifts every
        /// later read.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            note = proto_util.readString(msdata);
            isHeartbeat = proto_util.readUByte(msdata);
            hot = proto_util.readUInt(msdata);
            charm = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeString(msdata, customIcon);
            proto_util.writeString(msdata, note);
            proto_util.writeUByte(msdata, isHeartbeat);
            proto_util.writeUInt(msdata, hot);
            proto_util.writeUInt(msdata, charm);
        }

        public static void readLoop(MemoryStream msdata, List<PMarriageSeekingInfo> p)
        {
            // Entries are appended to p without clearing it, so anything already in the list stays
            // ahead of the new ones; a zero or negative count adds nothing.
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMarriageSeekingInfo o = new PMarriageSeekingInfo();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMarriageSeekingInfo> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarriageSeekingInfo o in p)
            {
                o.write(msdata);
            }
        }

        public PMarriageSeekingInfo ShallowCopy()
        {
            return (PMarriageSeekingInfo)this.MemberwiseClone();
        }
        public PMarriageSeekingInfo DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Rewinds to the start so read consumes the bytes just written; without it, read would
            // begin at the end of the stream.
            ms.Position = 0;
            PMarriageSeekingInfo newData = new PMarriageSeekingInfo();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 


namespace PCustomDataType
{
} 
