/*
 * Reads a page of PZoneMessage entries that follows a page and pageSum header.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneMessageMsg_76_2 : BaseProto
    {
        public ZoneMessageMsg_76_2()
        {
            message = new List<PZoneMessage>();
        }

        public static int getCode()
        {
            return 19458;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // Unlike the other paged zone messages, page and pageSum are single bytes here, so
            // each ranges from 0 to 255.
            page = proto_util.readUByte(msdata);
            pageSum = proto_util.readUByte(msdata);
            PZoneMessage.readLoop(msdata, message);
        }

        public byte page;
        public byte pageSum;
        public List<PZoneMessage> message;
    }
}
