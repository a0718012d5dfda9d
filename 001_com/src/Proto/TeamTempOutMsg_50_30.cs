/*
 * Marks that a temporary team member was kicked out. The message has no body, so read consumes
 * nothing and only getCode, 12830, identifies it.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 队伍临时成员踢出 输出
    /// </summary>
    public class TeamTempOutMsg_50_30 : BaseProto
    {
        public TeamTempOutMsg_50_30()
        {
        }

        public static int getCode()
        {
            return 12830;
        }

        public void read(MemoryStream msdata)
        {
        }
    }
}
