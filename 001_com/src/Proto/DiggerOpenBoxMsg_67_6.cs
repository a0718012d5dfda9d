/*
 * Decodes a ushort code, a uint boxId, then a PGoodsSimple reward list, in that stream order.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class DiggerOpenBoxMsg_67_6 : BaseProto
    {
        public ushort code;
        public uint boxId;
        public List<PGoodsSimple> reward;

        public DiggerOpenBoxMsg_67_6()
        {
            // reward must exist before read, since readLoop receives it as the destination.
            this.reward = new List<PGoodsSimple>();
        }

        public static int getCode() => 
            0x4306;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.boxId = proto_util.readUInt(msdata);
            PGoodsSimple.readLoop(msdata, this.reward);
        }
    }
}
