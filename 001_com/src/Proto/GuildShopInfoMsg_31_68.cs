/*
 * Decodes a list of PKeyValue entries into buyList through PKeyValue.readLoop; the message has no
 * other fields.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildShopInfoMsg_31_68 : BaseProto
    {

        public List<PCustomDataType.PKeyValue> buyList;

        public GuildShopInfoMsg_31_68() : base()
        {
            // Allocated in the constructor so read has a non-null target.
            buyList = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode()
        {
            return 8004;

        }



        public new void read(MemoryStream msdata)
        {
            PCustomDataType.PKeyValue.readLoop(msdata,  buyList);
        }
    }
}
