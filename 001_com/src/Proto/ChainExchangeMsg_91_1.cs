namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The answer to an exchange: its type and the number got.
    /// </summary>
    public class ChainExchangeMsg_91_1 : BaseProto
    {
        public ushort code;
        public byte type;
        public uint gotNum;

        public static int getCode()
        {
            return 23297;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            gotNum = proto_util.readUInt(msdata);
        }
    }
}
