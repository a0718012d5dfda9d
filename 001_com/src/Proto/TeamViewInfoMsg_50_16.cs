/*
 * Decodes the team view reply. read takes a result code and an experience bonus rate, then lets
 * the PTeam in info read the rest of the stream itself.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 队伍查看回应(点队伍头像弹出菜单查看信息) 输出
    /// </summary>
    public class TeamViewInfoMsg_50_16 : BaseProto
    {
        public ushort code;
        public uint expAddRate;
        public PCustomDataType.PTeam info;

        public TeamViewInfoMsg_50_16()
        {
            // info is created here because read calls its read method instead of replacing it.
            this.info = new PCustomDataType.PTeam();
        }

        public static int getCode()
        {
            return 12816;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.expAddRate = proto_util.readUInt(msdata);
            this.info.read(msdata);
        }
    }
}
