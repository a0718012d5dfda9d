/*
 * Decodes a ushort result code and then a uint guildId; read must take them in this order because
 * the fields are positional.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildQuitMsg_31_4 : BaseProto
    {
        public ushort code;

        public uint guildId;



        public GuildQuitMsg_31_4() : base()
        {
        }

        public static int getCode()
        {
            return 7940;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            guildId = proto_util.readUInt(msdata);
        }
    }
}
