/*
 * Carries one growth-task record (condition id, state byte, completion count n and total sum)
 * through the format that proto_util reads and writes. read and write must keep the same field
 * order, id, state, n, sum, because the stream carries no field names to match values by. The list
 * helpers put a short count before the elements, and DeepCopy round-trips the object through a
 * private MemoryStream.
 */
using System;
using System.Collections.Generic;
using Proto;

// < <GenerateNetProtocol>
namespace PCustomDataType
{

    /// <summary>
    /// 成长任务
    /// </summary>
    [Serializable]
    public class PGrowTask : BaseProto
    {
        /// <summary>
        /// 条件id
        /// </summary>
        public uint id;

        /// <summary>
        /// 状态
        /// </summary>
        public byte state;

        /// <summary>
        /// 完成次数
        /// </summary>
        public uint n;

        /// <summary>
        /// 任务总数
        /// </summary>
        public uint sum;

        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);
            n = proto_util.readUInt(msdata);
            sum = proto_util.readUInt(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, state);
            proto_util.writeUInt(msdata, n);
            proto_util.writeUInt(msdata, sum);
        }

        public static void readLoop(System.IO.MemoryStream msdata, List<PGrowTask> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGrowTask v = new PGrowTask();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, List<PGrowTask> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PGrowTask v in p)
            {
                v.write(msdata);
            }
        }

        public PGrowTask()
        {
        }

        /// <summary>
        /// MemberwiseClone copies the four value fields declared here, so changing the clone's
        /// fields does not change this object's.
        /// </summary>
        public PGrowTask ShallowCopy()
        {
            return (PGrowTask) MemberwiseClone();
        }

        public PGrowTask DeepCopy()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.write(stream);
            // Rewinding is required: after write the position sits at the end of the data, and
            // read would start there and find no bytes.
            stream.Position = 0;
            PGrowTask ret = new PGrowTask();
            ret.read(stream);
            return ret;
        }
    }

}
// > <GenerateNetProtocol>
