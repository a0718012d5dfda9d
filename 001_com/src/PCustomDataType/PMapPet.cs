/*
 * A pet's wire record: read and write move its five fields through a MemoryStream in one fixed
 * order, readLoop and writeLoop frame a list of pets behind a 16-bit count, and the copy methods
 * duplicate one instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PMapPet : BaseProto
    { 
       public ulong roleId;     //主人ID 
        public uint trumpId;
        public byte grade;       //阶级 
        public uint hp;          //血量 
        public uint hpFull;      //满血 
 
//------------------------------- Proto define block begin -------------------------------
        public PMapPet()
        {
        }

        /// <summary>
        /// Fields are read in the same order write emits them, since only their position tells them
        /// apart; PMapRole's read calls readLoop here to fill its petList.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            trumpId = proto_util.readUInt(msdata);
            grade = proto_util.readUByte(msdata);
            hp = proto_util.readUInt(msdata);
            hpFull = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeULong(msdata, roleId);
            proto_util.writeUInt(msdata, trumpId);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeUInt(msdata, hp);
            proto_util.writeUInt(msdata, hpFull);
        }

        public static void readLoop(MemoryStream msdata, List<PMapPet> p)
        {
            // A count of zero or below runs the loop no times and leaves the list as it was.
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMapPet o = new PMapPet();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMapPet> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMapPet o in p)
            {
                o.write(msdata);
            }
        }

        public PMapPet ShallowCopy()
        {
            return (PMapPet)this.MemberwiseClone();
        }
        /// <summary>
        /// Writes this pet into a fresh stream, rewinds it to position 0 so read starts at the
        /// first byte, and reads the bytes back into a new instance.
        /// </summary>
        public PMapPet DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PMapPet newData = new PMapPet();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 


namespace PCustomDataType
{
} 
