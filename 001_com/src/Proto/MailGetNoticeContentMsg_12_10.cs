/*
 * Decodes a uint id followed by a string content. The constructor sets content to an empty string
 * so it is not null before read runs.
 */
using System.IO;

namespace Proto
{
    public class MailGetNoticeContentMsg_12_10
    {
        //=====auto create don't modify=====
        public uint id;
        public string content;

        public MailGetNoticeContentMsg_12_10()
        {
            content = string.Empty;
        }

        public static int getCode()
        {
            // 3082 equals 12*256+10, matching the 12_10 suffix.
            return 3082;
        }

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            content = proto_util.readString(msdata);
        }
    }
}
