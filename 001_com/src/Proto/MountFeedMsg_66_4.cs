/*
 * Decodes a ushort code, a uint id, a ushort lvl and a uint exp; lvl here is a ushort, unlike the
 * byte lvl in MountAdvanceAdvanceMsg_68_2.
 */
namespace Proto
{
    using System.IO;

    public class MountFeedMsg_66_4 : BaseProto
    {
        public ushort code;
        public uint id;
        public ushort lvl;
        public uint exp;

        public static int getCode() => 
            0x4204;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.lvl = proto_util.readUShort(msdata);
            this.exp = proto_util.readUInt(msdata);
        }
    }
}
