/*
 * Decodes a message whose whole body is one unsigned byte, stored as state. getCode returns
 * 0x5305.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class MeditationStateMsg_83_5 : BaseProto
    {
        public byte state;

        [Inject]
        public static int getCode()
        {
            return 0x5305;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.state = proto_util.readUByte(msdata);
        }
    }
}
