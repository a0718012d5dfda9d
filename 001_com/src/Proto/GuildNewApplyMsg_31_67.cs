/*
 * Message with no payload: read consumes no bytes, so the class and its getCode constant are all
 * it carries.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildNewApplyMsg_31_67 : BaseProto
    {
        public GuildNewApplyMsg_31_67() : base()
        {
        }

        public static int getCode()
        {
            return 8003;

        }



        public new void read(MemoryStream msdata)
        {
        }
    }
}
