/*
 * Decodes times as a ushort and then doubleLimitTimes as one unsigned byte; no list follows.
 */
namespace Proto
{
    using System.IO;

    public class DiggerOpenBoxTimesMsg_67_5 : BaseProto
    {
        public ushort times;
        public byte doubleLimitTimes;

        public static int getCode() => 
            0x4305;

        public void read(MemoryStream msdata)
        {
            this.times = proto_util.readUShort(msdata);
            this.doubleLimitTimes = proto_util.readUByte(msdata);
        }
    }
}
