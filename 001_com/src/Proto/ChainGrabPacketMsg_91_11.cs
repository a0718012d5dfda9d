namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The answer to grabbing a packet: the silver got.
    /// </summary>
    public class ChainGrabPacketMsg_91_11 : BaseProto
    {
        public ushort code;
        public uint silver;

        public static int getCode()
        {
            return 23307;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            silver = proto_util.readUInt(msdata);
        }
    }
}
