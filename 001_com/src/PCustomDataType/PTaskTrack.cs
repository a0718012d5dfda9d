/*
 * Encodes one goal's progress as two 32-bit unsigned values and lists of them behind a 16-bit
 * count; PTaskDoing uses readLoop and writeLoop for its track list.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A task goal's progress: n of sum.
    /// </summary>
    [Serializable]
    public class PTaskTrack : BaseProto
    {
        public uint n;
        public uint sum;

        public void read(MemoryStream msdata)
        {
            // Both values are taken as sent, with no check between them, so a pair like 7 and 5
            // passes through unchanged.
            n = proto_util.readUInt(msdata);
            sum = proto_util.readUInt(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, n);
            proto_util.writeUInt(msdata, sum);
        }

        public static void readLoop(MemoryStream msdata, List<PTaskTrack> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTaskTrack v = new PTaskTrack();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTaskTrack> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PTaskTrack v in p)
            {
                v.write(msdata);
            }
        }
    }
}
