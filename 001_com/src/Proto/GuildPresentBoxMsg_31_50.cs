/*
 * Decodes a ushort code, a ulong roleId and a byte restBoxCount, read one after another in that
 * order.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildPresentBoxMsg_31_50 : BaseProto
    {
        public ushort code;

        public ulong roleId;

        public byte restBoxCount;



        public GuildPresentBoxMsg_31_50() : base()
        {
        }

        public static int getCode()
        {
            return 7986;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            // restBoxCount is a byte, so it can only hold 0 to 255.
            restBoxCount = proto_util.readUByte(msdata);
        }
    }
}
