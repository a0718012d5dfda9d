/*
 * Decodes three bytes, count, max and luckyNo, in that order; each is a byte, so values range from
 * 0 to 255.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildShakeInfoMsg_31_47 : BaseProto
    {
        public byte count;

        public byte max;

        public byte luckyNo;



        public GuildShakeInfoMsg_31_47() : base()
        {
        }

        public static int getCode()
        {
            return 7983;

        }



        public new void read(MemoryStream msdata)
        {
            count = proto_util.readUByte(msdata);
            max = proto_util.readUByte(msdata);
            luckyNo = proto_util.readUByte(msdata);
        }
    }
}
