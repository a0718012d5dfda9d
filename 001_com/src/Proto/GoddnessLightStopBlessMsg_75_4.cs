/*
 * Reads a single ushort code as the whole body, the same layout as the 19203 message; getCode here
 * answers 19204.
 */
using System.IO;

namespace Proto
{
    public class GoddnessLightStopBlessMsg_75_4 : BaseProto
    {
        public GoddnessLightStopBlessMsg_75_4()
        {
        }

        public static int getCode()
        {
            return 19204;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
