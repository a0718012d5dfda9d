/*
 * Holds one camp-battle rank entry (pos, id, name, credit) and moves it to and from a MemoryStream
 * through Proto.proto_util. read and write handle the four fields in one fixed positional order.
 * readLoop and writeLoop wrap that order in a short count prefix for lists. DeepCopy reuses the
 * same pair by writing into a scratch stream and reading it back.
 */
namespace PCustomDataType
{
    /// <summary>
    /// 阵营战——1-3，个人排名信息（自身排名）
    /// </summary>
    [System.Serializable]
    public class PCampCreditRank : Proto.BaseProto
    {
        /// <summary>
        /// A new entry starts with an empty, not null, name, while the numeric fields stay at zero.
        /// </summary>
        public PCampCreditRank():base()
        {
            name = string.Empty;

        }

        /// <summary>
        /// Fields are read positionally, so this order must stay identical to the order in write.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {

            pos = Proto.proto_util.readUByte(msdata);
            id = Proto.proto_util.readULong(msdata);
            name = Proto.proto_util.readString(msdata);
            credit = Proto.proto_util.readUInt(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {

            Proto.proto_util.writeUByte(msdata, pos);
            Proto.proto_util.writeULong(msdata, id);
            Proto.proto_util.writeString(msdata, name);
            Proto.proto_util.writeUInt(msdata, credit);
        }

        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PCampCreditRank> p)
        {
            // Entries are appended to p without clearing it first, and a count of zero or less
            // leaves p unchanged.
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PCampCreditRank proto = new PCampCreditRank();
                proto.read(msdata);
                p.Add(proto);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PCampCreditRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            for (int i = 0; i < p.Count; ++i)
            {
                p[i].write(msdata);
            }
        }

        public PCampCreditRank ShallowCopy()
        {
            return (PCampCreditRank)this.MemberwiseClone();
        }

        public PCampCreditRank DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);

            tmpStream.Position = 0;
            PCampCreditRank clone = new PCampCreditRank();
            clone.read(tmpStream);
            return clone;
        }
        public byte pos;

        public ulong id;

        public string name;

        public uint credit;

    }
}
