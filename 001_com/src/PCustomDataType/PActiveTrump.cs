/*
 * Holds a record of ids, a star byte, a fight value, two uint lists and a nested PBaseAttr, and
 * converts it to and from a MemoryStream in a fixed field order. read and write must use the same
 * order and widths, because nothing in the stream marks where a field begins. readLoop and
 * writeLoop frame a list with a 16-bit count before the records. DeepCopy reuses write and then
 * read to build an independent copy.
 */
using Proto;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
    [System.Serializable]
    [Hotfix]
    public class PActiveTrump
    {
        public uint trumpId;
        public byte star;
        public uint fightPoint;
        public List<uint> talentSkills;
        public List<uint> skills;
        public PBaseAttr attr;
        /// <summary>
        /// The lists and attr are created here so that read can fill them in place and write has
        /// objects to serialize.
        /// </summary>
        public PActiveTrump()
        {
            this.talentSkills = new List<uint>();
            this.skills = new List<uint>();
            this.attr = new PBaseAttr();
        }

        public void read(MemoryStream msdata)
        {
            this.trumpId = proto_util.readUInt(msdata);
            this.star = proto_util.readUByte(msdata);
            this.fightPoint = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, this.talentSkills);
            proto_util.readLoopUInt(msdata, this.skills);
            this.attr.read(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, this.trumpId);
            proto_util.writeUByte(msdata, this.star);
            proto_util.writeUInt(msdata, this.fightPoint);
            proto_util.writeLoopUInt(msdata, this.talentSkills);
            proto_util.writeLoopUInt(msdata, this.skills);
            this.attr.write(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PActiveTrump> p)
        {
            // The count is a signed 16-bit value. A negative count leaves p unchanged because the
            // loop never runs. Records are appended to whatever p already holds.
            int num = (int)proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PActiveTrump pActiveTrump = new PActiveTrump();
                pActiveTrump.read(msdata);
                p.Add(pActiveTrump);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PActiveTrump> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PActiveTrump current in p)
            {
                current.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies the list and attr references, so the clone shares talentSkills,
        /// skills and attr with this instance.
        /// </summary>
        public PActiveTrump ShallowCopy()
        {
            return (PActiveTrump)base.MemberwiseClone();
        }

        public PActiveTrump DeepCopy()
        {
            PActiveTrump result;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                this.write(memoryStream);
                memoryStream.Position = 0L;
                PActiveTrump pActiveTrump = new PActiveTrump();
                pActiveTrump.read(memoryStream);
                result = pActiveTrump;
            }
            return result;
        }
    }
}
