/*
 * Decodes a ushort code, a uint id, a byte grade and a uint oldId, so one message carries both id
 * and oldId.
 */
namespace Proto
{
    using System.IO;

    public class MountRideMsg_66_3 : BaseProto
    {
        public ushort code;
        public uint id;
        public byte grade;
        public uint oldId;

        public static int getCode() => 
            0x4203;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.grade = proto_util.readUByte(msdata);
            this.oldId = proto_util.readUInt(msdata);
        }
    }
}
