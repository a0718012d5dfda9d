/*
 * Decodes a team member sequence-number update. read takes the role id and then the one-byte sn
 * for that role, in that order, and getCode returns 12831.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 队伍更新成员序号 输出
    /// </summary>
    public class TeamUpdateMemberSnMsg_50_31 : BaseProto
    {
        public ulong roleId;
        public byte sn;

        public TeamUpdateMemberSnMsg_50_31()
        {
        }

        public static int getCode()
        {
            return 12831;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            sn = proto_util.readUByte(msdata);
        }
    }
}
