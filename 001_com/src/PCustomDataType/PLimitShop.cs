/*
 * Carries a limited shop as a time value followed by a counted list of PLimitShopItem records,
 * written and read in that order. read fills list through PLimitShopItem.readLoop and write
 * mirrors it with writeLoop, so the list's count prefix sits right after time.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// A limited shop: its refresh time and its goods.
    /// </summary>
    [Serializable]
    public class PLimitShop : BaseProto
    {
        public uint time;
        public List<PLimitShopItem> list = new List<PLimitShopItem>();

        public void read(MemoryStream msdata)
        {
            time = proto_util.readUInt(msdata);
            PLimitShopItem.readLoop(msdata, list);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, time);
            PLimitShopItem.writeLoop(msdata, list);
        }

        public static void readLoop(MemoryStream msdata, List<PLimitShop> p)
        {
            // Shops are added to the end of p, and a count of zero leaves p unchanged.
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PLimitShop v = new PLimitShop();
                v.read(msdata);
                p.Add(v);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PLimitShop> p)
        {
            proto_util.writeShort(msdata, (short) p.Count);
            foreach (PLimitShop v in p)
            {
                v.write(msdata);
            }
        }
    }
}
