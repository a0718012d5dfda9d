/*
 * Decodes a paged guild listing: three ushort values (code, page, sum), then a sequence of
 * PGuildBase records that PGuildBase.readLoop places in list.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildOtherListMsg_31_8 : BaseProto
    {
        public ushort code;

        public ushort page;

        public ushort sum;

        public List<PCustomDataType.PGuildBase> list;

        public GuildOtherListMsg_31_8() : base()
        {
            list = new List<PCustomDataType.PGuildBase>();
        }

        public static int getCode()
        {
            return 7944;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            page = proto_util.readUShort(msdata);
            sum = proto_util.readUShort(msdata);
            // Must come after the three ushorts, because fields are read strictly by position;
            // moving this call would misalign every value that follows it.
            PCustomDataType.PGuildBase.readLoop(msdata,  list);
        }
    }
}
