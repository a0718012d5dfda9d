/*
 * Decodes a message whose whole body is one unsigned byte, stored as result. getCode returns
 * 0x520c.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkFightResultMsg_82_12 : BaseProto
    {
        public byte result;

        [Inject]
        public static int getCode()
        {
            return 0x520c;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.result = proto_util.readUByte(msdata);
        }
    }
}
