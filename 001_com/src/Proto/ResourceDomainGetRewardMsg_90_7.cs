namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The reward of an exploit: the domain, the build experience and the goods.
    /// </summary>
    public class ResourceDomainGetRewardMsg_90_7 : BaseProto
    {
        public ushort code;
        public byte resId;
        public uint buildExp;
        public List<PGoodsSimple> goodsReward = new List<PGoodsSimple>();

        public static int getCode()
        {
            return 23047;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            resId = proto_util.readUByte(msdata);
            buildExp = proto_util.readUInt(msdata);
            PGoodsSimple.readLoop(msdata, goodsReward);
        }
    }
}
