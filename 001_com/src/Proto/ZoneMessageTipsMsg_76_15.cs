/*
 * The message has no body: read consumes nothing and leaves the stream position unchanged, so only
 * getCode's 19471 identifies it.
 */
using System.IO;

namespace Proto
{
    public class ZoneMessageTipsMsg_76_15 : BaseProto
    {
        public ZoneMessageTipsMsg_76_15()
        {
        }

        public static int getCode()
        {
            return 19471;
        }

        public void read(System.IO.MemoryStream msdata)
        {
        }
    }
}
