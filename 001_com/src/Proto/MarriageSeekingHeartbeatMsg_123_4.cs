/*
 * Decodes a ulong id followed by a ushort code. Unlike most messages here, code comes second, so
 * read must take id first to stay aligned.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class MarriageSeekingHeartbeatMsg_123_4 : BaseProto
    {
        //=====auto create don't modify=====
        public ulong id;
        public ushort code;

        public MarriageSeekingHeartbeatMsg_123_4()
        {
        }

        public static int getCode()
        {
            return 0x7B04;
        }

        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            code = proto_util.readUShort(msdata);
        }
    }
}
