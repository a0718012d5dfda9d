/*
 * Decodes the reply to using the flower basket. read takes a result code and then a goods id from
 * the stream, in that order, and getCode returns 13322, which equals 52 × 256 + 10.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 使用采花篮 输出
    /// </summary>
    public class FlowerCatchFlowerMsg_52_10 : BaseProto
    {
        public ushort code;
        public uint goodsId;

        public FlowerCatchFlowerMsg_52_10()
        {
        }

        public static int getCode()
        {
            return 13322;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.goodsId = proto_util.readUInt(msdata);
        }
    }
}
