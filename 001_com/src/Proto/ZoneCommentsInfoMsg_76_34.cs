/*
 * Reads one page of comments: the ushort header fields page and pageSum, then PZoneMomentComment
 * entries that readLoop puts into list.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneCommentsInfoMsg_76_34 : BaseProto
    {
        public ZoneCommentsInfoMsg_76_34()
        {
            // The list exists from construction, so callers can check its Count even before read
            // runs.
            list = new List<PZoneMomentComment>();
        }

        public static int getCode()
        {
            return 19490;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            page = proto_util.readUShort(msdata);
            pageSum = proto_util.readUShort(msdata);
            PZoneMomentComment.readLoop(msdata, list);
        }

        public ushort page;
        public ushort pageSum;
        public List<PZoneMomentComment> list;
    }
}
