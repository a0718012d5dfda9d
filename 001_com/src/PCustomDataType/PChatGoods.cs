namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// Goods linked in a chat line sent (ChatMode). Its fields appear nowhere in the code and
    /// ChatMode sends the list empty, so it holds none.
    /// </summary>
    [Serializable]
    public class PChatGoods : BaseProto
    {
        public void read(MemoryStream msdata)
        {
        }

        public void write(MemoryStream msdata)
        {
        }

        public static void readLoop(MemoryStream msdata, List<PChatGoods> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PChatGoods v = new PChatGoods();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PChatGoods> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PChatGoods v in p)
            {
                v.write(msdata);
            }
        }
    }
}
