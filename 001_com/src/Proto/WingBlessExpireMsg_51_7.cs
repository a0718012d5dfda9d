/*
 * Decodes a bless update carrying three unsigned integers, which read takes in this order: the
 * bless value, its expiry and the bless count. getCode returns 13063.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 灵兽祝福值 祝福过时间 祝福次数更新 输出
    /// </summary>
    public class WingBlessExpireMsg_51_7 : BaseProto
    {
        public uint bless;
        public uint expire;
        public uint count;

        public WingBlessExpireMsg_51_7()
        {
        }

        public static int getCode()
        {
            return 13063;
        }

        public void read(MemoryStream msdata)
        {
            this.bless = proto_util.readUInt(msdata);
            this.expire = proto_util.readUInt(msdata);
            this.count = proto_util.readUInt(msdata);
        }
    }
}
