/*
 * Reads and writes an auction house subtype record, a subtype byte followed by a name string, on a
 * MemoryStream through proto_util. It handles one record, or a list preceded by a short count.
 * PAuctionHouseType reads and writes its nested subtype lists through readLoop and writeLoop here,
 * so this layout is part of that record's layout too.
 */
namespace PCustomDataType
{
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [System.Serializable]
    public class PAuctionHouseSubtype : BaseProto
    {
        public PAuctionHouseSubtype()
        {
            this.name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            this.subtype = proto_util.readUByte(msdata);
            this.name = proto_util.readString(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PAuctionHouseSubtype> p)
        {
            // The short count decides how many records follow; each one is read into a new
            // instance and appended to p, which is not cleared first.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PAuctionHouseSubtype item = new PAuctionHouseSubtype();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PAuctionHouseSubtype ShallowCopy()
        {
            return (PAuctionHouseSubtype) base.MemberwiseClone();
        }

        public PAuctionHouseSubtype DeepCopy()
        {
            MemoryStream msdata = new MemoryStream();
            this.write(msdata);
            msdata.Position = 0L;
            PAuctionHouseSubtype subtype = new PAuctionHouseSubtype();
            subtype.read(msdata);
            return subtype;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.subtype);
            proto_util.writeString(msdata, this.name);
        }

        public static void writeLoop(MemoryStream msdata, List<PAuctionHouseSubtype> p)
        {
            // Count is cast to short, so readLoop gets the same number back only when the list
            // holds at most 32767 items.
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PAuctionHouseSubtype subtype in p)
            {
                subtype.write(msdata);
            }
        }

        public string name;
        public byte subtype;
    }
}
