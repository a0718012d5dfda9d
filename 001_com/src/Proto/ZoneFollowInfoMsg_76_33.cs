/*
 * Reads a paged list of PZoneMomentFollow entries: ushort page and pageSum come first, then
 * readLoop fills list, which the constructor creates so it is never null.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneFollowInfoMsg_76_33 : BaseProto
    {
        public ZoneFollowInfoMsg_76_33()
        {
            list = new List<PZoneMomentFollow>();
        }

        public static int getCode()
        {
            return 19489;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            page = proto_util.readUShort(msdata);
            pageSum = proto_util.readUShort(msdata);
            PZoneMomentFollow.readLoop(msdata, list);
        }

        public ushort page;
        public ushort pageSum;
        public List<PZoneMomentFollow> list;
    }
}
