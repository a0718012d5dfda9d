/*
 * Decodes the spirit beast level-up reply, which holds only a result code taken by read; getCode
 * returns 13060.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 灵兽升阶
    /// </summary>
    public class WingUpMsg_51_4
    {
        public ushort code;

        public WingUpMsg_51_4()
        {
        }

        public static int getCode()
        {
            return 13060;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
