/*
 * Decodes a single byte into state; read consumes that one value and nothing after it.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildRobberStateMsg_31_57 : BaseProto
    {
        public byte state;



        public GuildRobberStateMsg_31_57() : base()
        {
        }

        public static int getCode()
        {
            return 7993;

        }



        public new void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
        }
    }
}
