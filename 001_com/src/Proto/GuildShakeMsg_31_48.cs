/*
 * Decodes a ushort code, two bytes count and roll, a uint gold, then a PGoodsSimple list into
 * gift. The fixed-width fields come first, so readLoop starts only after all four are read.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildShakeMsg_31_48 : BaseProto
    {
        public ushort code;

        public byte count;

        public byte roll;

        public uint gold;

        public List<PCustomDataType.PGoodsSimple> gift;

        public GuildShakeMsg_31_48() : base()
        {
            // Created here so readLoop has a list to append to.
            gift = new List<PCustomDataType.PGoodsSimple>();
        }

        public static int getCode()
        {
            return 7984;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            count = proto_util.readUByte(msdata);
            roll = proto_util.readUByte(msdata);
            gold = proto_util.readUInt(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata,  gift);
        }
    }
}
