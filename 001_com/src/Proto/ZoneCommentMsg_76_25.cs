/*
 * Reads a ushort code, a uint momentId, then PZoneMomentComment entries into comment; momentId is
 * read before the loop because the entries follow it in the stream.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneCommentMsg_76_25 : BaseProto
    {
        public ZoneCommentMsg_76_25()
        {
            comment = new List<PZoneMomentComment>();
        }

        public static int getCode()
        {
            return 19481;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            momentId = proto_util.readUInt(msdata);
            PZoneMomentComment.readLoop(msdata, comment);
        }

        public ushort code;
        public uint momentId;
        public List<PZoneMomentComment> comment;
    }
}
