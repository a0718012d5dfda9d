/*
 * Holds one room record (id, num, maxNum) and reads or writes it on a MemoryStream through
 * Proto.proto_util. readLoop and writeLoop handle short-counted lists, and DeepCopy clones a
 * record through a write/read round trip.
 */
namespace PCustomDataType
{
    [System.Serializable]
    public class PChainRoom : Proto.BaseProto
    {
        /// <summary>
        /// All three fields are value types, so nothing needs setting here.
        /// </summary>
        public PChainRoom():base()
        {

        }

        public void read(System.IO.MemoryStream msdata)
        {

            // id is a uint followed by two byte fields, read in the same order that write emits
            // them.
            id = Proto.proto_util.readUInt(msdata);
            num = Proto.proto_util.readUByte(msdata);
            maxNum = Proto.proto_util.readUByte(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {

            Proto.proto_util.writeUInt(msdata, id);
            Proto.proto_util.writeUByte(msdata, num);
            Proto.proto_util.writeUByte(msdata, maxNum);
        }

        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChainRoom> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PChainRoom proto = new PChainRoom();
                proto.read(msdata);
                p.Add(proto);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChainRoom> p)
        {
            // The count goes out before any record so that readLoop knows how many to read: with
            // three rooms, the stream holds the count 3 and then three id/num/maxNum groups.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            for (int i = 0; i < p.Count; ++i)
            {
                p[i].write(msdata);
            }
        }

        public PChainRoom ShallowCopy()
        {
            return (PChainRoom)this.MemberwiseClone();
        }

        public PChainRoom DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);

            tmpStream.Position = 0;
            PChainRoom clone = new PChainRoom();
            clone.read(tmpStream);
            return clone;
        }
        public uint id;

        public byte num;

        public byte maxNum;

    }
}
