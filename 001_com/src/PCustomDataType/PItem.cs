namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    /// <summary>
    /// One changed value of the role (3_64): a money, by StoreShopConst.MoneyType, and its new
    /// amount. The layout is this client's own: type u8, value u64.
    /// </summary>
    [Serializable]
    public class PItem : BaseProto
    {
        public byte type;
        public ulong value;

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            value = proto_util.readULong(msdata);
        }

        public void write(MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, type);
            proto_util.writeULong(msdata, value);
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
