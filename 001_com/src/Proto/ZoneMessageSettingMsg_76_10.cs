/*
 * Reads a ushort code, then a byte messageSetting, the same type the 19457 record uses for its
 * messageSetting field.
 */
using System.IO;

namespace Proto
{
    public class ZoneMessageSettingMsg_76_10 : BaseProto
    {
        public ZoneMessageSettingMsg_76_10()
        {
        }

        public static int getCode()
        {
            return 19466;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            messageSetting = proto_util.readUByte(msdata);
        }

        public ushort code;
        public byte messageSetting;
    }
}
