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
    public class PWandInfo : BaseProto
    {
        public void read(MemoryStream msdata)
        {
        }

        public void write(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PWandInfo> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PWandInfo v = new PWandInfo();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PWandInfo> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PWandInfo v in p)
            {
                v.write(msdata);
            }
        }
    }
}
