/*
 * Decodes the talent upgrade reply. read takes the result code and then the new talent value as an
 * unsigned integer, and getCode returns 13059.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 天赋升级 输出
    /// </summary>
    public class WingTalentUpMsg_51_3 : BaseProto
    {
        public ushort code;
        public uint talent;

        public WingTalentUpMsg_51_3()
        {
        }

        public static int getCode()
        {
            return 13059;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.talent = proto_util.readUInt(msdata);
        }
    }
}
