/*
 * A worn mark as a three-field wire record of position, id and level, read and written in that
 * order through a MemoryStream, with list helpers that frame several marks behind a 16-bit count
 * and copy methods for one mark.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PMarks : BaseProto
    { 
       public byte pos;     //穿戴位置 
        public ushort markId;     // ID 
        public byte lvl;     //等级 
 
//------------------------------- Proto define block begin -------------------------------
        public PMarks()
        {
        }

        /// <summary>
        /// The order must match write exactly, since the values carry no tags and only their
        /// position tells them apart.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
            markId = proto_util.readUShort(msdata);
            lvl = proto_util.readUByte(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeUShort(msdata, markId);
            proto_util.writeUByte(msdata, lvl);
        }

        public static void readLoop(MemoryStream msdata, List<PMarks> p)
        {
            // Zero or a negative count leaves p unchanged.
            short count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PMarks o = new PMarks();
                o.read(msdata);
                p.Add(o);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMarks> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PMarks o in p)
            {
                o.write(msdata);
            }
        }

        /// <summary>
        /// All three fields are value types, so this copy is already independent of the original,
        /// just as the one DeepCopy builds.
        /// </summary>
        public PMarks ShallowCopy()
        {
            return (PMarks)this.MemberwiseClone();
        }
        public PMarks DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PMarks newData = new PMarks();
            newData.read(ms);
            return newData;
        }
//------------------------------- Proto define block end -------------------------------
    }
} 


namespace PCustomDataType
{
} 
