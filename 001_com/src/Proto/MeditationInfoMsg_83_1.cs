/*
 * Decodes a message whose body is three unsigned 32-bit values, time, exp and spirit, read in that
 * order. getCode returns 0x5301.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class MeditationInfoMsg_83_1 : BaseProto
    {
        public uint time;
        public uint exp;
        public uint spirit;

        [Inject]
        public static int getCode()
        {
            return 0x5301;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.time = proto_util.readUInt(msdata);
            this.exp = proto_util.readUInt(msdata);
            this.spirit = proto_util.readUInt(msdata);
        }
    }
}
