/*
 * Decodes one byte into remainTime, so the value is limited to 0 to 255; nothing else is read.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildSendMailTimeMsg_31_42 : BaseProto
    {
        public byte remainTime;



        public GuildSendMailTimeMsg_31_42() : base()
        {
        }

        public static int getCode()
        {
            return 7978;

        }



        public new void read(MemoryStream msdata)
        {
            remainTime = proto_util.readUByte(msdata);
        }
    }
}
