/*
 * Decodes the spirit beast figure reply, which carries only a result code taken by read; getCode
 * returns 13061.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 灵兽的形象 输出
    /// </summary>
    public class WingOnMsg_51_5
    {
        public ushort code;

        public WingOnMsg_51_5()
        {
        }

        public static int getCode()
        {
            return 13061;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
