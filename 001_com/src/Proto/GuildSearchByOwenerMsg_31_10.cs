/*
 * Decodes a ushort result code followed by a PGuildBase list; fields and read are identical to
 * GuildSearchByNameMsg_31_9, with only getCode differing.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildSearchByOwenerMsg_31_10 : BaseProto
    {
        public ushort code;

        public List<PCustomDataType.PGuildBase> list;

        public GuildSearchByOwenerMsg_31_10() : base()
        {
            // Created here so readLoop receives a non-null list.
            list = new List<PCustomDataType.PGuildBase>();
        }

        public static int getCode()
        {
            return 7946;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PGuildBase.readLoop(msdata,  list);
        }
    }
}
