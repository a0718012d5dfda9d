/*
 * Serializes a level byte followed by a list of unsigned skill values, and leaves the framing of
 * that list to proto_util. readLoop and writeLoop wrap many of these records behind a short count.
 * The two copy methods differ in whether the skills list is shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
    public class PWorkFightSpirit : BaseProto
    {
        public byte lvl;

        public List<uint> skills;


        public PWorkFightSpirit()
        {
            // The list is created up front because read hands this same list to readLoopUInt to be
            // filled, rather than assigning a new one.
            skills = new List<uint>();
        }


        public void read(MemoryStream msdata)
        {


            lvl = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, skills);

        }

        public void write(MemoryStream msdata)
        {

            proto_util.writeUByte(msdata, lvl);
            proto_util.writeLoopUInt(msdata, skills);
        }

        public static void readLoop(MemoryStream msdata, List<PWorkFightSpirit> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; ++i)
            {
                PWorkFightSpirit t = new PWorkFightSpirit();
                t.read(msdata);
                p.Add(t);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PWorkFightSpirit> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PWorkFightSpirit t in p)
            {
                t.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies the skills reference, so both objects share one list and edits
        /// made through either show in the other.
        /// </summary>
        public PWorkFightSpirit ShallowCopy()
        {
            return (PWorkFightSpirit)this.MemberwiseClone();
        }

        /// <summary>
        /// Round-trips through a fresh stream, so the result gets its own skills list built by
        /// read.
        /// </summary>
        public PWorkFightSpirit DeepCopy()
        {
            MemoryStream _tempStream = new MemoryStream();
            this.write(_tempStream);

            _tempStream.Position = 0;

            PWorkFightSpirit _result = new PWorkFightSpirit();
            _result.read(_tempStream);

            return _result;
        }
    }
}
