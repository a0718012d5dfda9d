/*
 * Holds one round's log (round, bestId and a nested list of PChainGrab entries) and serializes it
 * to a MemoryStream. read and write handle the two scalars through Proto.proto_util and hand the
 * list to PChainGrab.readLoop and writeLoop. As a result, the nested list carries its own short
 * count prefix inside each round record.
 */
namespace PCustomDataType
{
    [System.Serializable]
    public class PChainRoundLog
    {
        public PChainRoundLog() : base()
        {
            // The list must exist before read, because PChainGrab.readLoop appends into it rather
            // than creating it.
            list = new System.Collections.Generic.List<PChainGrab>();

        }

        public void read(System.IO.MemoryStream msdata)
        {

            round = Proto.proto_util.readUShort(msdata);
            bestId = Proto.proto_util.readULong(msdata);
            // Because readLoop appends, calling read twice on the same instance accumulates the
            // grabs from both reads.
            PChainGrab.readLoop(msdata, list);
        }

        public void write(System.IO.MemoryStream msdata)
        {

            Proto.proto_util.writeUShort(msdata, round);
            Proto.proto_util.writeULong(msdata, bestId);
            PChainGrab.writeLoop(msdata, this.list);
        }

        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChainRoundLog> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PChainRoundLog proto = new PChainRoundLog();
                proto.read(msdata);
                p.Add(proto);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChainRoundLog> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            for (int i = 0; i < p.Count; ++i)
            {
                p[i].write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies the list reference, so the shallow copy and the original share
        /// one list of grabs.
        /// </summary>
        public PChainRoundLog ShallowCopy()
        {
            return (PChainRoundLog)this.MemberwiseClone();
        }

        public PChainRoundLog DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);

            tmpStream.Position = 0;
            PChainRoundLog clone = new PChainRoundLog();
            clone.read(tmpStream);
            return clone;
        }
        public ushort round;

        public ulong bestId;

        public System.Collections.Generic.List<PChainGrab> list;

    }
}
