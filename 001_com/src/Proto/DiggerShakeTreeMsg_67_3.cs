/*
 * Decodes a ushort code followed by a reward list of PGoodsSimple items, filled by
 * PGoodsSimple.readLoop into the list made in the constructor.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class DiggerShakeTreeMsg_67_3 : BaseProto
    {
        public ushort code;
        public List<PGoodsSimple> reward;

        public DiggerShakeTreeMsg_67_3()
        {
            this.reward = new List<PGoodsSimple>();
        }

        public static int getCode() => 
            0x4303;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            PGoodsSimple.readLoop(msdata, this.reward);
        }
    }
}
