/*
 * Decodes a list of PTrump entries into rentList, with the same layout as GuildRentListMsg_31_25.
 * It has no base class, so read is an ordinary method.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildSelfRentListMsg_31_26
    {

        public List<PCustomDataType.PTrump> rentList;

        public GuildSelfRentListMsg_31_26() : base()
        {
            rentList = new List<PCustomDataType.PTrump>();
        }

        public static int getCode()
        {
            return 7962;

        }



        public void read(MemoryStream msdata)
        {
            PCustomDataType.PTrump.readLoop(msdata,  rentList);
        }
    }
}
