/*
 * Decodes the figure change reply. read takes the result code and then the level byte, and getCode
 * returns 13065, which equals 51 × 256 + 9.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 转换形象 输出
    /// </summary>
    public class WingChangeFigureMsg_51_9 : BaseProto
    {
        public ushort code;
        public byte lvl;

        public WingChangeFigureMsg_51_9()
        {
        }

        public static int getCode()
        {
            return 13065;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.lvl = proto_util.readUByte(msdata);
        }
    }
}
