/*
 * Describes one guest of a marriage feast and serializes it as roleId, job, level, name and
 * isEnter, in that fixed order, via proto_util. readLoop and writeLoop wrap a list as a short
 * count plus records. DeepCopy clones by writing to a scratch stream and reading back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PMarryGuest : BaseProto
    { 
       public ulong roleId;   //玩家ID 
        public byte job;       //职业 
        public ushort level;   //等级 
        public string name;    //名字 
        public bool isEnter;   //是否进入婚宴 

//------------------------------- Proto define block begin -------------------------------
        public PMarryGuest()
        {
            // name is the only reference field, so it alone needs a non-null starting value.
            name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            job = proto_util.readUByte(msdata);
            level = proto_util.readUShort(msdata);
            name = proto_util.readString(msdata);
            // isEnter uses the bool reader, unlike the byte flags in other records here; writeBool
            // in write must stay paired with it.
            isEnter = proto_util.readBool(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, roleId);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, level);
            proto_util.writeString(msdata, name);
            proto_util.writeBool(msdata, isEnter);
        }

        public static void readLoop(MemoryStream msdata, List<PMarryGuest> p)
        {
            // Appends count new guests to p; existing entries stay.
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMarryGuest o = new PMarryGuest();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMarryGuest> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarryGuest o in p)
            {
                o.write(msdata);
            }
        }

        public PMarryGuest ShallowCopy()
        {
            return (PMarryGuest)this.MemberwiseClone();
        }
        public PMarryGuest DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Rewind before reading back, or read would find no bytes.
            ms.Position = 0;
            PMarryGuest newData = new PMarryGuest();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 
