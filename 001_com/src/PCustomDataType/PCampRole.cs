/*
 * Holds one camp entry (jobId, id, name, job, customIcon, repu) and serializes it to a
 * MemoryStream through Proto.proto_util. read and write walk the six fields in the same positional
 * order. readLoop and writeLoop add a short count prefix for lists of entries. DeepCopy clones an
 * entry by writing it to a scratch stream and reading it back.
 */
namespace PCustomDataType
{
    /// <summary>
    /// 阵营信息
    /// </summary>
    [System.Serializable]
    public class PCampRole : Proto.BaseProto
    {
        /// <summary>
        /// Both string fields start empty rather than null, so a fresh instance has no null
        /// members.
        /// </summary>
        public PCampRole() : base()
        {
            name = string.Empty;
            customIcon = string.Empty;

        }

        public void read(System.IO.MemoryStream msdata)
        {

            // jobId comes first and job fourth; moving any line here without the same change in
            // write shifts every later field.
            jobId = Proto.proto_util.readUByte(msdata);
            id = Proto.proto_util.readULong(msdata);
            name = Proto.proto_util.readString(msdata);
            job = Proto.proto_util.readUByte(msdata);
            customIcon = Proto.proto_util.readString(msdata);
            repu = Proto.proto_util.readUInt(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {

            Proto.proto_util.writeUByte(msdata, jobId);
            Proto.proto_util.writeULong(msdata, id);
            Proto.proto_util.writeString(msdata, name);
            Proto.proto_util.writeUByte(msdata, job);
            Proto.proto_util.writeString(msdata, customIcon);
            Proto.proto_util.writeUInt(msdata, repu);
        }

        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PCampRole> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PCampRole proto = new PCampRole();
                proto.read(msdata);
                p.Add(proto);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PCampRole> p)
        {
            // The count is cast to short, so lists above 32767 entries do not round-trip: a count
            // of 40000 becomes -25536, and readLoop then reads no entries.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            for (int i = 0; i < p.Count; ++i)
            {
                p[i].write(msdata);
            }
        }

        public PCampRole ShallowCopy()
        {
            return (PCampRole)this.MemberwiseClone();
        }

        public PCampRole DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);

            // Rewinding is required, because without it read would start at the end of what write
            // just produced.
            tmpStream.Position = 0;
            PCampRole clone = new PCampRole();
            clone.read(tmpStream);
            return clone;
        }
        // 阵营0/1
        public byte jobId;

        // 阵营id
        public ulong id;

        // 名称
        public string name;

        // 职业
        public byte job;

        // 自定义头像
        public string customIcon;

        // 声望
        public uint repu;

    }
}
