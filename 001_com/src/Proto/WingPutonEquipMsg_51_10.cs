/*
 * Decodes the reply to putting on the spirit beast, holding only a result code taken by read;
 * getCode returns 13066.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 穿灵兽 输出
    /// </summary>
    public class WingPutonEquipMsg_51_10 : BaseProto
    {
        public ushort code;

        public WingPutonEquipMsg_51_10()
        {
        }

        public static int getCode()
        {
            return 13066;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
