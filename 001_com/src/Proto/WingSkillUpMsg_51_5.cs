/*
 * Decodes the skill upgrade reply, holding only a result code taken by read; getCode returns
 * 13061.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 技能升级 输出
    /// </summary>
    public class WingSkillUpMsg_51_5 : BaseProto
    {
        public ushort code;

        public WingSkillUpMsg_51_5()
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
