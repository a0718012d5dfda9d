/*
 * Decodes a list of PGuildItem entries into list via PGuildItem.readLoop, with no other fields.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildStorageMsg_31_51 : BaseProto
    {

        public List<PCustomDataType.PGuildItem> list;

        public GuildStorageMsg_31_51() : base()
        {
            // Created here so read can fill it without a null check.
            list = new List<PCustomDataType.PGuildItem>();
        }

        public static int getCode()
        {
            return 7987;

        }



        public new void read(MemoryStream msdata)
        {
            PCustomDataType.PGuildItem.readLoop(msdata,  list);
        }
    }
}
