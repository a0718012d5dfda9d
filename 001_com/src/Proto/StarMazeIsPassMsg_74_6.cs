/*
 * Reads a one-byte info field as the full message body; getCode's 18950 equals 74 * 256 + 6.
 */
using System.IO;

namespace Proto
{
    public class StarMazeIsPassMsg_74_6 : BaseProto
    {
        public StarMazeIsPassMsg_74_6()
        {
        }

        public static int getCode()
        {
            return 18950;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            info = proto_util.readUByte(msdata);
        }

        public byte info;
    }
}
