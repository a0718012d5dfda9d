/*
 * Reads a message whose whole body is one uint value; getCode's 19205 equals 75 * 256 + 5, the
 * pair in the class name.
 */
using System.IO;

namespace Proto
{
    public class GoddnessLightAddExpMsg_75_5 : BaseProto
    {
        public GoddnessLightAddExpMsg_75_5()
        {
        }

        public static int getCode()
        {
            return 19205;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            value = proto_util.readUInt(msdata);
        }

        public uint value;
    }
}
