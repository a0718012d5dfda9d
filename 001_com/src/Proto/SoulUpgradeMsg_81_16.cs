/*
 * Decodes a message whose body is a single unsigned 16-bit code. getCode returns 0x5110, whose low
 * byte 0x10 is 16.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class SoulUpgradeMsg_81_16 : BaseProto
    {
        public ushort code;

        [Inject]
        public static int getCode()
        {
            return 0x5110;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
