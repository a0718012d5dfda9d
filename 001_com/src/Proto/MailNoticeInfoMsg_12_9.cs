/*
 * Decodes a message made only of a list of PMailNotice entries filled by PMailNotice.readLoop.
 * getCode returns 3081, which is 12*256+9.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class MailNoticeInfoMsg_12_9
    {
        //=====auto create don't modify=====
        public List<PCustomDataType.PMailNotice> list;

        public MailNoticeInfoMsg_12_9()
        {
            list = new List<PCustomDataType.PMailNotice>();
        }

        public static int getCode()
        {
            return 3081;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMailNotice.readLoop(msdata, list);
        }
    }
}
