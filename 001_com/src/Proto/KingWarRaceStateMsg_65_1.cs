/*
 * Decodes a single unsigned byte into state; getCode returns 0x4101.
 */
namespace Proto
{
    using System.IO;

    public class KingWarRaceStateMsg_65_1 : BaseProto
    {
        public byte state;

        public static int getCode() => 
            0x4101;

        public void read(MemoryStream msdata)
        {
            this.state = proto_util.readUByte(msdata);
        }
    }
}
