/*
 * Decodes a ushort code and two byte counters, normalCount and guildCount, in that order; each
 * counter ranges from 0 to 255.
 */
using System.IO;

namespace Proto
{
    public class MailNewMailInformMsg_12_6 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public byte normalCount;
        public byte guildCount;

        public MailNewMailInformMsg_12_6()
        {
        }

        public static int getCode()
        {
            // 3078 equals 12*256+6, matching the 12_6 suffix.
            return 3078;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            normalCount = proto_util.readUByte(msdata);
            guildCount = proto_util.readUByte(msdata);
        }
    }
}
