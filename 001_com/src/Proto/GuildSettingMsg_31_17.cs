/*
 * Message with no fields: read consumes nothing, so only its type and getCode constant carry
 * meaning.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildSettingMsg_31_17 : BaseProto
    {


        public GuildSettingMsg_31_17() : base()
        {
        }

        public static int getCode()
        {
            return 7953;

        }



        public new void read(MemoryStream msdata)
        {
        }
    }
}
