/*
 * Decodes the urge-to-join reply. read takes a result code and then a name string, in that order,
 * and name starts empty so an unread instance never holds null.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 催促入队 输出
    /// </summary>
    public class TeamUrgeMsg_50_21 : BaseProto
    {
        public ushort code;
        public string name;

        public TeamUrgeMsg_50_21()
        {
            this.name = string.Empty;
        }

        public static int getCode()
        {
            return 12821;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.name = proto_util.readString(msdata);
        }
    }
}
