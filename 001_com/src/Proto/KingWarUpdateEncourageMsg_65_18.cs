/*
 * Decodes rid as a ulong, flower as a uint and hurtAdd as a ushort, in that order, with no
 * variable-length parts.
 */
namespace Proto
{
    using System.IO;

    public class KingWarUpdateEncourageMsg_65_18 : BaseProto
    {
        public ulong rid;
        public uint flower;
        public ushort hurtAdd;

        public static int getCode() => 
            0x4112;

        public void read(MemoryStream msdata)
        {
            this.rid = proto_util.readULong(msdata);
            this.flower = proto_util.readUInt(msdata);
            this.hurtAdd = proto_util.readUShort(msdata);
        }
    }
}
