/*
 * A role's profile record of id, name, job, icon string, fight point, flower count and charm: read
 * and write move the seven fields through a MemoryStream in one order, readLoop and writeLoop
 * frame a list of them behind a 16-bit count, and DeepCopy rebuilds a copy by round-tripping
 * through a stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PMarriageSeekingHeartbeat : BaseProto
    { 
       public ulong id;            // 角色的id 
        public string name;         // 角色的姓名 
        public byte job;            // 职业 
        public string customIcon;   // OSS上的icon的URL资源 
        public ulong fightPoint;    // 战斗力 
        public uint flower;         // 鲜花数 
        public uint charm;          // 魅力值 

//------------------------------- Proto define block begin -------------------------------
        public PMarriageSeekingHeartbeat() 
        { 
            // Both strings start empty, so a record that is never read gives an empty name and
            // icon rather than null.
            name  = string.Empty;
            customIcon  = string.Empty;
        }

        /// <summary>
        /// Two strings sit between fixed-size fields, so where fightPoint begins depends on the
        /// encoded lengths of name and customIcon.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            fightPoint = proto_util.readULong(msdata);
            flower = proto_util.readUInt(msdata);
            charm = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeString(msdata, customIcon);
            proto_util.writeULong(msdata, fightPoint);
            proto_util.writeUInt(msdata, flower);
            proto_util.writeUInt(msdata, charm);
        }

        public static void readLoop(MemoryStream msdata, List<PMarriageSeekingHeartbeat> p)
        {
            // A count of zero or less reads no records and leaves p as it was.
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMarriageSeekingHeartbeat o = new PMarriageSeekingHeartbeat();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMarriageSeekingHeartbeat> p)
        {
            // p.Count is cut to 16 bits, so the prefix matches the list only up to 32767 entries.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarriageSeekingHeartbeat o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// Strings are immutable and every other field is a value, so this clone can be changed
        /// independently of the original, like DeepCopy's result but without the stream round trip.
        /// </summary>
        public PMarriageSeekingHeartbeat ShallowCopy()
        {
            return (PMarriageSeekingHeartbeat)this.MemberwiseClone();
        }
        public PMarriageSeekingHeartbeat DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PMarriageSeekingHeartbeat newData = new PMarriageSeekingHeartbeat();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 


namespace PCustomDataType
{
} 
