/*
 * Decodes three uints in order, bless, expire and count, with no code field and no lists; swapping
 * any two reads would silently exchange their values.
 */
namespace Proto
{
    using System.IO;

    public class MountAdvanceBlessExpireMsg_68_7 : BaseProto
    {
        public uint bless;
        public uint expire;
        public uint count;

        public static int getCode() => 
            0x4407;

        public void read(MemoryStream msdata)
        {
            this.bless = proto_util.readUInt(msdata);
            this.expire = proto_util.readUInt(msdata);
            this.count = proto_util.readUInt(msdata);
        }
    }
}
