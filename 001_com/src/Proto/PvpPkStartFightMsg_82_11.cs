/*
 * Decodes a message whose whole body is one unsigned byte, stored as time. getCode returns 0x520b.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkStartFightMsg_82_11 : BaseProto
    {
        public byte time;

        [Inject]
        public static int getCode()
        {
            return 0x520b;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.time = proto_util.readUByte(msdata);
        }
    }
}
