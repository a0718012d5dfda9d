/*
 * Decodes group as a byte, otherId as a ulong, job as a byte, then name as a string, in that
 * order.
 */
namespace Proto
{
    using System.IO;

    public class KingWarQualifyVsInfoMsg_65_7 : BaseProto
    {
        public byte group;
        public ulong otherId;
        public byte job;
        public string name;

        public KingWarQualifyVsInfoMsg_65_7()
        {
            // name starts as an empty string rather than null, so it is non-null even before read
            // runs.
            this.name = string.Empty;
        }

        public static int getCode() => 
            0x4107;

        public void read(MemoryStream msdata)
        {
            this.group = proto_util.readUByte(msdata);
            this.otherId = proto_util.readULong(msdata);
            this.job = proto_util.readUByte(msdata);
            this.name = proto_util.readString(msdata);
        }
    }
}
