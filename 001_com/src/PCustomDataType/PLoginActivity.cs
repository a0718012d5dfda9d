/*
 * Serializes a login activity in this order: the fixed id, type and three time values, then the
 * variable-length desc string, then a counted list of PLoginActivityState records. The per-day
 * states are read and written by PLoginActivityState's loop methods, which in turn hand each day's
 * reward list to PGoodsSimple. One record therefore nests two levels of counted lists.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A login activity, its times and the state of each day.
    /// </summary>
    [Serializable]
    public class PLoginActivity : BaseProto
    {
        public uint id;
        public byte type;
        public uint startTime;
        public uint endTime;
        public uint restTime;
        public string desc = string.Empty;
        /// <summary>
        /// Starts empty, and read appends the decoded days to it through
        /// PLoginActivityState.readLoop.
        /// </summary>
        public List<PLoginActivityState> status = new List<PLoginActivityState>();

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            startTime = proto_util.readUInt(msdata);
            endTime = proto_util.readUInt(msdata);
            restTime = proto_util.readUInt(msdata);
            // desc varies in length, so where the status list starts in the stream depends on it.
            desc = proto_util.readString(msdata);
            PLoginActivityState.readLoop(msdata, status);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUInt(msdata, startTime);
            proto_util.writeUInt(msdata, endTime);
            proto_util.writeUInt(msdata, restTime);
            proto_util.writeString(msdata, desc);
            PLoginActivityState.writeLoop(msdata, status);
        }

        public static void readLoop(MemoryStream msdata, List<PLoginActivity> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PLoginActivity v = new PLoginActivity();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLoginActivity> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PLoginActivity v in p)
            {
                v.write(msdata);
            }
        }
    }
}
