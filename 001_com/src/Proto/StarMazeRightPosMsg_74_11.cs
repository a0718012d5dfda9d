/*
 * Reads one byte, pos, as the whole message body; getCode's 18955 equals 74 * 256 + 11.
 */
using System.IO;

namespace Proto
{
    public class StarMazeRightPosMsg_74_11 : BaseProto
    {
        public StarMazeRightPosMsg_74_11()
        {
        }

        public static int getCode()
        {
            return 18955;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
        }

        public byte pos;
    }
}
