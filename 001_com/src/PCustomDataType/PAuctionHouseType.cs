/*
 * Reads and writes an auction house type record on a MemoryStream through proto_util: a type byte,
 * a name string and a nested list of PAuctionHouseSubtype records. The nested list goes through
 * PAuctionHouseSubtype.readLoop and writeLoop. A list of types is therefore a short count,
 * followed for each type by its byte, its name and its own short-counted subtypes.
 */
namespace PCustomDataType
{
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [System.Serializable]
    public class PAuctionHouseType : BaseProto
    {
        public PAuctionHouseType()
        {
            this.name = string.Empty;
            // subtypes must exist before read runs, because readLoop appends into it; reading
            // twice into one instance therefore keeps the earlier subtypes as well.
            this.subtypes = new List<PAuctionHouseSubtype>();
        }

        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            this.name = proto_util.readString(msdata);
            PAuctionHouseSubtype.readLoop(msdata, this.subtypes);
        }

        public static void readLoop(MemoryStream msdata, List<PAuctionHouseType> p)
        {
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PAuctionHouseType item = new PAuctionHouseType();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PAuctionHouseType ShallowCopy()
        {
            // The clone shares the subtypes list with the original, so adding or removing subtypes
            // on one shows in the other; DeepCopy gives each its own list.
            return (PAuctionHouseType) base.MemberwiseClone();
        }

        public PAuctionHouseType DeepCopy()
        {
            MemoryStream msdata = new MemoryStream();
            this.write(msdata);
            msdata.Position = 0L;
            PAuctionHouseType type = new PAuctionHouseType();
            type.read(msdata);
            return type;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeString(msdata, this.name);
            PAuctionHouseSubtype.writeLoop(msdata, this.subtypes);
        }

        public static void writeLoop(MemoryStream msdata, List<PAuctionHouseType> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PAuctionHouseType type in p)
            {
                type.write(msdata);
            }
        }

        public string name;
        public List<PAuctionHouseSubtype> subtypes;
        public byte type;
    }
}
