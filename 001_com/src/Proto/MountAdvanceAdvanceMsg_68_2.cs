/*
 * Decodes a result in fixed order: ushort code, bytes lvl and star, three uints bless, blessExpire
 * and blessCount, then byte isDouble.
 */
namespace Proto
{
    using System.IO;

    public class MountAdvanceAdvanceMsg_68_2 : BaseProto
    {
        public ushort code;
        public byte lvl;
        public byte star;
        public uint bless;
        public uint blessExpire;
        public uint blessCount;
        public byte isDouble;

        public static int getCode() => 
            0x4402;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.lvl = proto_util.readUByte(msdata);
            this.star = proto_util.readUByte(msdata);
            this.bless = proto_util.readUInt(msdata);
            this.blessExpire = proto_util.readUInt(msdata);
            this.blessCount = proto_util.readUInt(msdata);
            // isDouble is kept as a byte, not read through readBool, so it holds whatever value
            // from 0 to 255 the stream carries.
            this.isDouble = proto_util.readUByte(msdata);
        }
    }
}
