/*
 * Decodes a list of PTrump entries into rentList. The class has no base type, so read is an
 * ordinary method and base() calls object's constructor.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildRentListMsg_31_25
    {

        public List<PCustomDataType.PTrump> rentList;

        public GuildRentListMsg_31_25() : base()
        {
            rentList = new List<PCustomDataType.PTrump>();
        }

        public static int getCode()
        {
            return 7961;

        }



        public void read(MemoryStream msdata)
        {
            PCustomDataType.PTrump.readLoop(msdata,  rentList);
        }
    }
}
