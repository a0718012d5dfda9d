/*
 * Moves an auction house filter record between objects and a MemoryStream through proto_util. read
 * and write handle a type byte, a filter byte, a name string and a job byte, in that order.
 * readLoop and writeLoop do the same for a list that is preceded by a short count. DeepCopy
 * depends on read mirroring write exactly.
 */
namespace PCustomDataType
{
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [System.Serializable]
    public class PAuctionHouseFilter : BaseProto
    {
        public PAuctionHouseFilter()
        {
            // name starts as an empty string, so a new instance never holds null.
            this.name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            // The wire order is type, filter, name, job, which is not the declaration order of the
            // fields below; only this sequence, mirrored in write, fixes the layout.
            this.type = proto_util.readUByte(msdata);
            this.filter = proto_util.readUByte(msdata);
            this.name = proto_util.readString(msdata);
            this.job = proto_util.readUByte(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PAuctionHouseFilter> p)
        {
            // Items are appended to p without clearing it first, and a count of zero or less adds
            // nothing.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PAuctionHouseFilter item = new PAuctionHouseFilter();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PAuctionHouseFilter ShallowCopy()
        {
            return (PAuctionHouseFilter) base.MemberwiseClone();
        }

        public PAuctionHouseFilter DeepCopy()
        {
            MemoryStream msdata = new MemoryStream();
            this.write(msdata);
            // Rewinds after writing; otherwise read would start at the end of the stream and find
            // no data.
            msdata.Position = 0L;
            PAuctionHouseFilter filter = new PAuctionHouseFilter();
            filter.read(msdata);
            return filter;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, this.type);
            proto_util.writeUByte(msdata, this.filter);
            proto_util.writeString(msdata, this.name);
            proto_util.writeUByte(msdata, this.job);
        }

        public static void writeLoop(MemoryStream msdata, List<PAuctionHouseFilter> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PAuctionHouseFilter filter in p)
            {
                filter.write(msdata);
            }
        }

        public byte filter;
        public byte job;
        public string name;
        public byte type;
    }
}
