/*
 * Decodes the save-attributes reply, holding only a result code taken from the stream; getCode
 * returns 13064.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 保存属性 输出
    /// </summary>
    public class WingSaveGrowDeltaMsg_51_8
    {
        public ushort code;

        public WingSaveGrowDeltaMsg_51_8()
        {
        }

        public static int getCode()
        {
            return 13064;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
