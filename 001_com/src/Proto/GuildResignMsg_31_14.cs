/*
 * Decodes a reply carrying only a ushort result code; read stores it in code and reads nothing
 * further.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildResignMsg_31_14 : BaseProto
    {
        public ushort code;



        public GuildResignMsg_31_14() : base()
        {
        }

        public static int getCode()
        {
            return 7950;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
