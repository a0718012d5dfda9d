/*
 * Carries a short log record of a name, a goodsId and a num, and moves it in and out of a
 * MemoryStream with proto_util. Both read and write use the order name, goodsId, num. Lists of
 * records go through readLoop and writeLoop as a short count followed by the records. DeepCopy
 * builds its copy by writing this object to a fresh stream and reading it back.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;

    [Serializable]
    public class PLuckyRouletteLog : BaseProto
    {
        // Methods
        public PLuckyRouletteLog()
        {
            this.name = string.Empty;
        }

        public void read(MemoryStream msdata)
        {
            this.name = proto_util.readString(msdata);
            this.goodsId = proto_util.readUInt(msdata);
            this.num = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PLuckyRouletteLog> p)
        {
            // For a list of two records, the stream holds the count 2 and then name, goodsId, num
            // twice; each record is added to the end of p, after anything already in it.
            int num = proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PLuckyRouletteLog item = new PLuckyRouletteLog();
                item.read(msdata);
                p.Add(item);
            }
        }

        public PLuckyRouletteLog ShallowCopy()
        {
            return (PLuckyRouletteLog) base.MemberwiseClone();
        }

        public PLuckyRouletteLog DeepCopy()
        {
            MemoryStream serializationStream = new MemoryStream();
            this.write(serializationStream);
            serializationStream.Position = 0L;
            PLuckyRouletteLog log = new PLuckyRouletteLog();
            log.read(serializationStream);
            return log;
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeString(msdata, this.name);
            proto_util.writeUInt(msdata, this.goodsId);
            proto_util.writeUInt(msdata, this.num);
        }

        public static void writeLoop(MemoryStream msdata, List<PLuckyRouletteLog> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            using (List<PLuckyRouletteLog>.Enumerator enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.write(msdata);
                }
            }
        }

        // Fields
        public string name;
        public uint goodsId;
        public uint num;
    }
}
