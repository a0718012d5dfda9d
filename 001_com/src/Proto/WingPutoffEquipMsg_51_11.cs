/*
 * Decodes the reply to taking off the spirit beast, holding only a result code taken by read;
 * getCode returns 13067.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 卸灵兽 输出
    /// </summary>
    public class WingPutoffEquipMsg_51_11 : BaseProto
    {
        public ushort code;

        public WingPutoffEquipMsg_51_11()
        {
        }

        public static int getCode()
        {
            return 13067;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
