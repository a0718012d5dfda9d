/*
 * Decodes a ushort code, a byte totalCount and then a list of PMailBasicInfo filled by readLoop,
 * all read in sequence from one stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class MailGetBoxListMsg_12_1 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public byte totalCount;
        public List<PCustomDataType.PMailBasicInfo> mailList;

        public MailGetBoxListMsg_12_1()
        {
            mailList = new List<PCustomDataType.PMailBasicInfo>();
        }

        public static int getCode()
        {
            // 3073 equals 12*256+1, matching the 12_1 suffix.
            return 3073;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // totalCount is a byte, so it ranges from 0 to 255; it is read on its own, and nothing
            // here compares it with mailList.Count.
            totalCount = proto_util.readUByte(msdata);
            PCustomDataType.PMailBasicInfo.readLoop(msdata, mailList);
        }
    }
}
