/*
 * Decodes the reply to claiming the growth advance reward, which holds only a result code taken by
 * read; getCode returns 13064.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 领取灵兽成长值进阶奖励 输出
    /// </summary>
    public class WingGetAdvanceRewardMsg_51_8 : BaseProto
    {
        public ushort code;

        public WingGetAdvanceRewardMsg_51_8()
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
