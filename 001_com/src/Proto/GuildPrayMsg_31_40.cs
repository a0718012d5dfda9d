/*
 * Decodes a ushort result code followed by a list of PGoodsSimple entries that
 * PGoodsSimple.readLoop adds to goods.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildPrayMsg_31_40 : BaseProto
    {
        public ushort code;

        public List<PCustomDataType.PGoodsSimple> goods;

        public GuildPrayMsg_31_40() : base()
        {
            // Allocated up front so read can pass readLoop a non-null list.
            goods = new List<PCustomDataType.PGoodsSimple>();
        }

        public static int getCode()
        {
            return 7976;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata,  goods);
        }
    }
}
