/*
 * Reads and writes one trial's state as six fields and lists of them behind a 16-bit count. It
 * copies an instance by memberwise clone or through a write-then-read round trip. read, write and
 * DeepCopy all rely on one field order, so a field added to one method must be added to both read
 * and write.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    /// <summary>
    /// Wire layout is mapid, grade, energy, energyCost, wave, waveSum. energy and energyCost are
    /// 16-bit unsigned, so each is limited to 0..65535.
    /// </summary>
    [Serializable]
    public class PTrialInfo : BaseProto
    {
        public uint mapid;
        public byte grade;
        public ushort energy;
        public ushort energyCost;
        /// <summary>
        /// wave and waveSum are single bytes holding 0 to 255 each, and no relation between them is
        /// enforced here.
        /// </summary>
        public byte wave;
        public byte waveSum;

        public void read(MemoryStream msdata)
        {
            mapid = proto_util.readUInt(msdata);
            grade = proto_util.readUByte(msdata);
            energy = proto_util.readUShort(msdata);
            energyCost = proto_util.readUShort(msdata);
            wave = proto_util.readUByte(msdata);
            waveSum = proto_util.readUByte(msdata);
        }

        public PTrialInfo ShallowCopy()
        {
            // All fields are value types, so the clone is fully independent of the original.
            return (PTrialInfo)MemberwiseClone();
        }

        public PTrialInfo DeepCopy()
        {
            MemoryStream stream = new MemoryStream();
            write(stream);
            stream.Position = 0L;
            PTrialInfo copy = new PTrialInfo();
            copy.read(stream);
            return copy;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, mapid);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeUShort(msdata, energy);
            proto_util.writeUShort(msdata, energyCost);
            proto_util.writeUByte(msdata, wave);
            proto_util.writeUByte(msdata, waveSum);
        }

        public static void readLoop(MemoryStream msdata, List<PTrialInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTrialInfo item = new PTrialInfo();
                item.read(msdata);
                p.Add(item);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTrialInfo> p)
        {
            // Lists longer than 32767 entries do not keep their count through the short cast.
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrialInfo item in p)
            {
                item.write(msdata);
            }
        }
    }
}
