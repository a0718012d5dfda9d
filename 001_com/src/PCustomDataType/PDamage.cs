namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// Its fields and their order appear nowhere in the code (the messages only hand it to readLoop),
    /// so it holds none: a list of it is read as its count alone.
    /// </summary>
    [Serializable]
    public class PDamage : BaseProto
    {
        public void read(MemoryStream msdata)
        {
        }

        public void write(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PDamage> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PDamage v = new PDamage();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PDamage> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PDamage v in p)
            {
                v.write(msdata);
            }
        }
    }
}
