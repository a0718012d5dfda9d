/*
 * Holds one chapter reward entry (id, cur, max, state) and reads or writes it on a MemoryStream
 * through Proto.proto_util. read and write share one positional field order. readLoop and
 * writeLoop add a short count prefix for lists, and DeepCopy clones an entry through a scratch
 * stream.
 */
namespace PCustomDataType
{
    /// <summary>
    /// 章节奖励
    /// </summary>
    [System.Serializable]
    public class PChapterReward : Proto.BaseProto
    {
        public PChapterReward() : base()
        {

        }

        public void read(System.IO.MemoryStream msdata)
        {

            // The order id, cur, max, state must match write, with the two byte fields bracketing
            // the two uint fields.
            id = Proto.proto_util.readUByte(msdata);
            cur = Proto.proto_util.readUInt(msdata);
            max = Proto.proto_util.readUInt(msdata);
            state = Proto.proto_util.readUByte(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {

            Proto.proto_util.writeUByte(msdata, id);
            Proto.proto_util.writeUInt(msdata, cur);
            Proto.proto_util.writeUInt(msdata, max);
            Proto.proto_util.writeUByte(msdata, state);
        }

        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChapterReward> p)
        {
            // Each pass creates a fresh PChapterReward and reads the next record from where the
            // previous one stopped.
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PChapterReward proto = new PChapterReward();
                proto.read(msdata);
                p.Add(proto);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChapterReward> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            for (int i = 0; i < p.Count; ++i)
            {
                p[i].write(msdata);
            }
        }

        public PChapterReward ShallowCopy()
        {
            return (PChapterReward)this.MemberwiseClone();
        }

        public PChapterReward DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);

            // Position returns to 0 so that read consumes the bytes write just appended; otherwise
            // the stream would sit at its end.
            tmpStream.Position = 0;
            PChapterReward clone = new PChapterReward();
            clone.read(tmpStream);
            return clone;
        }
        // 建筑奖励ID
        public byte id;

        // 当前完成建筑等级总数
        public uint cur;

        // 要求的建筑总等级
        public uint max;

        // 状态 1已领取  0不可领取  2未领取
        public byte state;

    }
}
