/*
 * Decodes a uint result code and then one PGuildBase record, which read fills in place through
 * guildInfo.read.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildSearchByIdMsg_31_20 : BaseProto
    {
        public uint code;

        public PCustomDataType.PGuildBase guildInfo;

        public GuildSearchByIdMsg_31_20() : base()
        {
            // Created here because read calls guildInfo.read on this instance rather than
            // assigning a new one.
            guildInfo = new PCustomDataType.PGuildBase();
        }

        public static int getCode()
        {
            return 7956;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUInt(msdata);
            guildInfo.read(msdata);
        }
    }
}
