/*
 * Decodes a list of uint values into list through proto_util.readLoopUInt; there is no result code
 * or other field.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildSkillInfoMsg_31_36 : BaseProto
    {
        public List<uint> list;

        public GuildSkillInfoMsg_31_36() : base()
        {
            list = new List<uint>();
        }

        public static int getCode()
        {
            return 7972;

        }



        public new void read(MemoryStream msdata)
        {
            proto_util.readLoopUInt(msdata,  list);
        }
    }
}
