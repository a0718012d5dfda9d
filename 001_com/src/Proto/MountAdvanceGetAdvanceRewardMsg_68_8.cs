/*
 * Decodes only a ushort code; getCode returns 0x4408.
 */
namespace Proto
{
    using System.IO;

    public class MountAdvanceGetAdvanceRewardMsg_68_8 : BaseProto
    {
        public ushort code;

        public static int getCode() => 
            0x4408;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
