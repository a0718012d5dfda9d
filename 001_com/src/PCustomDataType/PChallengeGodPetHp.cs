/*
 * Holds a group, set and hp triple and moves it to and from a MemoryStream via Proto.proto_util,
 * either singly or as a short-counted list. DeepCopy clones it by writing to a scratch stream and
 * reading that back.
 */
namespace PCustomDataType
{
    [System.Serializable]
    public class PChallengeGodPetHp : Proto.BaseProto
    {
        public PChallengeGodPetHp() : base()
        {

        }

        public void read(System.IO.MemoryStream msdata)
        {

            // group and set are byte fields read before the ulong hp, and write uses the same
            // order.
            group = Proto.proto_util.readUByte(msdata);
            set = Proto.proto_util.readUByte(msdata);
            hp = Proto.proto_util.readULong(msdata);
        }

        public void write(System.IO.MemoryStream msdata)
        {

            Proto.proto_util.writeUByte(msdata, group);
            Proto.proto_util.writeUByte(msdata, set);
            Proto.proto_util.writeULong(msdata, hp);
        }

        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChallengeGodPetHp> p)
        {
            int len = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < len; ++i)
            {
                PChallengeGodPetHp proto = new PChallengeGodPetHp();
                proto.read(msdata);
                p.Add(proto);
            }
        }

        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PChallengeGodPetHp> p)
        {
            // With an empty list only the count 0 is written, and readLoop then appends nothing.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            for (int i = 0; i < p.Count; ++i)
            {
                p[i].write(msdata);
            }
        }

        public PChallengeGodPetHp ShallowCopy()
        {
            return (PChallengeGodPetHp)this.MemberwiseClone();
        }

        /// <summary>
        /// Since every field is a value type, this yields the same values as ShallowCopy, but
        /// through a serialization round trip.
        /// </summary>
        public PChallengeGodPetHp DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);

            tmpStream.Position = 0;
            PChallengeGodPetHp clone = new PChallengeGodPetHp();
            clone.read(tmpStream);
            return clone;
        }
        public byte group;

        public byte set;

        public ulong hp;

    }
}
