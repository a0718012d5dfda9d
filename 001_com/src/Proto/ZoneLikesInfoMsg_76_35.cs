/*
 * Reads a paged list of PZoneMomentRole entries: ushort page and pageSum first, then readLoop
 * fills list, which the constructor creates so it is never null.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneLikesInfoMsg_76_35 : BaseProto
    {
        public ZoneLikesInfoMsg_76_35()
        {
            list = new List<PZoneMomentRole>();
        }

        public static int getCode()
        {
            return 19491;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            page = proto_util.readUShort(msdata);
            pageSum = proto_util.readUShort(msdata);
            PZoneMomentRole.readLoop(msdata, list);
        }

        public ushort page;
        public ushort pageSum;
        public List<PZoneMomentRole> list;
    }
}
