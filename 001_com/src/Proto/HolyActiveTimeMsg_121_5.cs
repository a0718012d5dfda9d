/*
 * Decodes a message that holds one uint named time; getCode returns 0x7905, which is 121*256+5.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class HolyActiveTimeMsg_121_5 : BaseProto
    {
        //=====auto create don't modify=====
        public uint time;

        public HolyActiveTimeMsg_121_5()
        {
        }

        public static int getCode()
        {
            return 0x7905;
        }

        public void read(MemoryStream msdata)
        {
            time = proto_util.readUInt(msdata);
        }
    }
}
