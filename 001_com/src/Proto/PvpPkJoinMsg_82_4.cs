/*
 * Decodes a message whose body is a single unsigned 16-bit code. getCode returns 0x5204.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkJoinMsg_82_4 : BaseProto
    {
        public ushort code;

        [Inject]
        public static int getCode()
        {
            return 0x5204;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
