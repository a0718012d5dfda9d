/*
 * Decodes a message whose whole body is one unsigned byte, stored as id. getCode returns 0x510a.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class SoulMonsterMsg_81_10 : BaseProto
    {
        public byte id;

        [Inject]
        public static int getCode()
        {
            return 0x510a;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUByte(msdata);
        }
    }
}
