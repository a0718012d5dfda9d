/*
 * Decodes a message body into code, exp and spirit, read from the stream in that order.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class MeditationGetRewardMsg_83_4 : BaseProto
    {
        public ushort code;
        public uint exp;
        public uint spirit;

        [Inject]
        public static int getCode()
        {
            // 0x5304 has 0x53 (83) in its high byte and 4 in its low byte, the same pair as the
            // class name's suffix.
            return 0x5304;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.exp = proto_util.readUInt(msdata);
            this.spirit = proto_util.readUInt(msdata);
        }
    }
}
