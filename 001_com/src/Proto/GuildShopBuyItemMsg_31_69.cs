/*
 * Decodes a ushort result code followed by two uint values, id and times, read in that fixed
 * order.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildShopBuyItemMsg_31_69 : BaseProto
    {
        public ushort code;

        public uint id;

        public uint times;



        public GuildShopBuyItemMsg_31_69() : base()
        {
        }

        public static int getCode()
        {
            return 8005;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            // times is read last; moving it before id would swap the two values.
            times = proto_util.readUInt(msdata);
        }
    }
}
