/*
 * Decodes a ushort result code followed by a PGuildBase list appended by PGuildBase.readLoop; its
 * layout matches GuildSearchByOwenerMsg_31_10 and only getCode differs.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildSearchByNameMsg_31_9 : BaseProto
    {
        public ushort code;

        public List<PCustomDataType.PGuildBase> list;

        public GuildSearchByNameMsg_31_9() : base()
        {
            list = new List<PCustomDataType.PGuildBase>();
        }

        public static int getCode()
        {
            return 7945;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PGuildBase.readLoop(msdata,  list);
        }
    }
}
