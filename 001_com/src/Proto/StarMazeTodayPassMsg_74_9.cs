/*
 * Reads one byte, state, as the whole message body; getCode's 18953 equals 74 * 256 + 9.
 */
using System.IO;

namespace Proto
{
    public class StarMazeTodayPassMsg_74_9 : BaseProto
    {
        public StarMazeTodayPassMsg_74_9()
        {
        }

        public static int getCode()
        {
            return 18953;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
        }

        public byte state;
    }
}
