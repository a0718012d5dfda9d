/*
 * Holds one player record (id, job, name, state, grabSilver) and converts it to and from a
 * MemoryStream with Proto.proto_util. read and write process the five fields in one shared order.
 * readLoop and writeLoop frame lists with a short count. DeepCopy routes an instance through write
 * and then read on a scratch stream.
 */
namespace PCustomDataType
{
    [System.Serializable]
    public class PChainPlayer : Proto.BaseProto
    {
        public PChainPlayer():base()
        {
            // Only name needs setting here, because the numeric fields already default to zero.
            name = string.Empty;

        }

        public void read(System.IO.MemoryStream msdata)
        {

            // The ulong id leads the record and the string name sits between the two byte fields,
            // so write must keep this exact sequence.
            id = Proto.proto_util.readULong(msdata);
            job = Proto.proto_util.readUByte(msdata);
            name = Proto.proto_util.readString(msdata);
            state = Proto.proto_util.readUByte(msdata);
            grabSilver = Proto.proto_util.readUInt(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {

            Proto.proto_util.writeULong(msdata, id);
            Proto.proto_util.writeUByte(msdata, job);
            Proto.proto_util.writeString(msdata, name);
            Proto.proto_util.writeUByte(msdata, state);
            Proto.proto_util.writeUInt(msdata, grabSilver);
        }

        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChainPlayer> p)
        {
            // len is read as a short, and a negative value makes the loop run zero times.
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PChainPlayer proto = new PChainPlayer();
                proto.read(msdata);
                p.Add(proto);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChainPlayer> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            for (int i = 0; i < p.Count; ++i)
            {
                p[i].write(msdata);
            }
        }

        public PChainPlayer ShallowCopy()
        {
            return (PChainPlayer)this.MemberwiseClone();
        }

        public PChainPlayer DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);

            tmpStream.Position = 0;
            PChainPlayer clone = new PChainPlayer();
            clone.read(tmpStream);
            return clone;
        }
        public ulong id;

        public byte job;

        public string name;

        public byte state;

        public uint grabSilver;

    }
}
