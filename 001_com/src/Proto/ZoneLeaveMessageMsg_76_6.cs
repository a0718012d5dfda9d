/*
 * Reads a ushort code, then PZoneMessage entries that PZoneMessage.readLoop puts into message; the
 * constructor creates the list, so it is non-null before read.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneLeaveMessageMsg_76_6 : BaseProto
    {
        public ZoneLeaveMessageMsg_76_6()
        {
            message = new List<PZoneMessage>();
        }

        public static int getCode()
        {
            return 19462;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PZoneMessage.readLoop(msdata, message);
        }

        public ushort code;
        public List<PZoneMessage> message;
    }
}
