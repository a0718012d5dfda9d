/*
 * Reads a message body of a byte type followed by a uint restTime, and must read them in this
 * order to stay aligned with the stream.
 */
using System.IO;

namespace Proto
{
    public class GoddnessLightActivityStateMsg_75_1 : BaseProto
    {
        public GoddnessLightActivityStateMsg_75_1()
        {
        }

        public static int getCode()
        {
            return 19201;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            restTime = proto_util.readUInt(msdata);
        }

        public byte type;
        public uint restTime;
    }
}
