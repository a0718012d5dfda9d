/*
 * The body is only a run of PZoneLog entries with no leading fields, so read hands the stream
 * straight to PZoneLog.readLoop.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneLogMsg_76_12 : BaseProto
    {
        public ZoneLogMsg_76_12()
        {
            log = new List<PZoneLog>();
        }

        public static int getCode()
        {
            return 19468;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            PZoneLog.readLoop(msdata, log);
        }

        public List<PZoneLog> log;
    }
}
