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
    public class PItem : BaseProto
    {
        public void read(MemoryStream msdata)
        {
        }

        public void write(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PItem> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PItem v = new PItem();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PItem> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PItem v in p)
            {
                v.write(msdata);
            }
        }
    }
}
