/*
 * Decodes the broadcast that changes the team's free-join setting. The setting is carried as a
 * single state byte read by read, and getCode returns 12829.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 队伍状态修改(是否允许自由加入) 输出(广播)
    /// </summary>
    public class TeamUpdateStateMsg_50_29 : BaseProto
    {
        public byte state;

        public TeamUpdateStateMsg_50_29()
        {
        }

        public static int getCode()
        {
            return 12829;
        }

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
        }
    }
}
