/*
 * Decodes the reply to obtaining a spirit beast. read takes a result code and then a one-byte id,
 * and getCode returns 13057.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 获得灵兽 输出
    /// </summary>
    public class WingGetMsg_51_1
    {
        public ushort code;
        public byte id;

        public WingGetMsg_51_1()
        {
        }

        public static int getCode()
        {
            return 13057;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUByte(msdata);
        }
    }
}
