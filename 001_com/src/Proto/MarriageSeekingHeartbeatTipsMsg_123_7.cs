/*
 * Carries no fields: read consumes nothing from the stream, and getCode returns 0x7B07, which is
 * 123*256+7.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class MarriageSeekingHeartbeatTipsMsg_123_7 : BaseProto
    {
        //=====auto create don't modify=====
        public MarriageSeekingHeartbeatTipsMsg_123_7()
        {
        }

        public static int getCode()
        {
            return 0x7B07;
        }

        public void read(MemoryStream msdata)
        {
        }
    }
}
