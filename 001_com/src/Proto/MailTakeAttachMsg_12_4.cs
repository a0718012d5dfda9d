/*
 * Decodes a ushort code and then a uint mailId, read in that order. getCode returns 3076, which is
 * 12*256+4.
 */
using System.IO;

namespace Proto
{
    public class MailTakeAttachMsg_12_4 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public uint mailId;

        public MailTakeAttachMsg_12_4()
        {
        }

        public static int getCode()
        {
            return 3076;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            mailId = proto_util.readUInt(msdata);
        }
    }
}
