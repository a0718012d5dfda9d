/*
 * Pairs a name with a grabIngot amount and serializes the pair to a MemoryStream via
 * Proto.proto_util, either singly through read and write or as a short-counted list through
 * readLoop and writeLoop. Unlike most types here, it has no Proto.BaseProto base.
 */
namespace PCustomDataType
{
    [System.Serializable]
    public class PChainGrab
    {
        public PChainGrab()
        {
            name = string.Empty;

        }

        /// <summary>
        /// The name is read before grabIngot, mirroring the order in write.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {

            name = Proto.proto_util.readString(msdata);
            grabIngot = Proto.proto_util.readUInt(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {

            Proto.proto_util.writeString(msdata, name);
            Proto.proto_util.writeUInt(msdata, grabIngot);
        }

        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChainGrab> p)
        {
            // With len 2, two entries are read back to back from the current position and appended
            // after whatever p already holds.
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PChainGrab proto = new PChainGrab();
                proto.read(msdata);
                p.Add(proto);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChainGrab> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            for (int i = 0; i < p.Count; ++i)
            {
                p[i].write(msdata);
            }
        }

        public PChainGrab ShallowCopy()
        {
            return (PChainGrab)this.MemberwiseClone();
        }

        /// <summary>
        /// Deep-copies through a write/read round trip on a scratch stream, so the clone matches
        /// exactly what the wire format carries.
        /// </summary>
        public PChainGrab DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);

            tmpStream.Position = 0;
            PChainGrab clone = new PChainGrab();
            clone.read(tmpStream);
            return clone;
        }
        public string name;

        public uint grabIngot;

    }
}
