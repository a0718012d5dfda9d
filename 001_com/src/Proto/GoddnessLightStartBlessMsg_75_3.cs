/*
 * Reads a message whose body is a single ushort code; getCode returns 19203, which is 75 * 256 +
 * 3.
 */
using System.IO;

namespace Proto
{
    public class GoddnessLightStartBlessMsg_75_3 : BaseProto
    {
        public GoddnessLightStartBlessMsg_75_3()
        {
        }

        public static int getCode()
        {
            return 19203;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
