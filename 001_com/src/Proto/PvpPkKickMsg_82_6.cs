/*
 * Decodes a single unsigned 16-bit code. getCode returns 0x5206, and the class derives from no
 * base type.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkKickMsg_82_6
    {
        public ushort code;

        [Inject]
        public static int getCode()
        {
            return 0x5206;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
