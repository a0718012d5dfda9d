/*
 * Decodes a single unsigned 16-bit code. getCode returns 0x5205, and the class derives from no
 * base type.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkQuitMsg_82_5
    {
        public ushort code;

        [Inject]
        public static int getCode()
        {
            return 0x5205;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
