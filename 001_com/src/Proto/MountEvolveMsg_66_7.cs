/*
 * Decodes a ushort code, a uint id, a byte star and a uint addRate, in that order, each read with
 * the helper matching its field type.
 */
namespace Proto
{
    using System.IO;

    public class MountEvolveMsg_66_7 : BaseProto
    {
        public ushort code;
        public uint id;
        public byte star;
        public uint addRate;

        public static int getCode() => 
            0x4207;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.star = proto_util.readUByte(msdata);
            this.addRate = proto_util.readUInt(msdata);
        }
    }
}
