/*
 * Decodes a single ushort code from the stream, and getCode returns 0x4304; there are no lists or
 * nested types.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;

    public class DiggerGetRewardMsg_67_4 : BaseProto
    {
        public ushort code;

        public static int getCode() => 
            0x4304;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
