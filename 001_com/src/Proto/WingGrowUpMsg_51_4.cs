/*
 * Decodes the feeding growth reply. read takes the result code and then the new grow value as an
 * unsigned integer, and getCode returns 13060.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 喂养成长度 输出
    /// </summary>
    public class WingGrowUpMsg_51_4 : BaseProto
    {
        public ushort code;
        public uint grow;

        public WingGrowUpMsg_51_4()
        {
        }

        public static int getCode()
        {
            return 13060;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.grow = proto_util.readUInt(msdata);
        }
    }
}
