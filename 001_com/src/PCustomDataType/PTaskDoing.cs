/*
 * Holds a task in progress with two nested lists. read takes the fixed fields, then the track
 * list, then the npcInfo list, each behind its own 16-bit count, and write emits the same order.
 * readLoop and writeLoop frame whole task lists the same way.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A task in progress.
    /// </summary>
    [Serializable]
    public class PTaskDoing : BaseProto
    {
        public uint taskId;
        public byte state;
        public byte star;
        public uint remainTime;
        /// <summary>
        /// Both lists are created with the object and read appends into them. Calling read twice on
        /// one instance therefore keeps the first read's entries ahead of the second's.
        /// </summary>
        public List<PTaskTrack> track = new List<PTaskTrack>();
        public List<PTaskNpc> npcInfo = new List<PTaskNpc>();

        public void read(MemoryStream msdata)
        {
            taskId = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);
            star = proto_util.readUByte(msdata);
            remainTime = proto_util.readUInt(msdata);
            // track must come before npcInfo on the wire; swapping these two calls would decode
            // each list with the other's record layout.
            PTaskTrack.readLoop(msdata, track);
            PTaskNpc.readLoop(msdata, npcInfo);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, taskId);
            proto_util.writeUByte(msdata, state);
            proto_util.writeUByte(msdata, star);
            proto_util.writeUInt(msdata, remainTime);
            PTaskTrack.writeLoop(msdata, track);
            PTaskNpc.writeLoop(msdata, npcInfo);
        }

        public static void readLoop(MemoryStream msdata, List<PTaskDoing> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PTaskDoing v = new PTaskDoing();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PTaskDoing> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PTaskDoing v in p)
            {
                v.write(msdata);
            }
        }
    }
}
