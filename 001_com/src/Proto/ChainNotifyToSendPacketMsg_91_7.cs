namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The round in which this role gives: how many packets and how much silver.
    /// </summary>
    public class ChainNotifyToSendPacketMsg_91_7 : BaseProto
    {
        public ushort round;
        public byte num;
        public uint silver;

        public static int getCode()
        {
            return 23303;
        }

        public void read(MemoryStream msdata)
        {
            round = proto_util.readUShort(msdata);
            num = proto_util.readUByte(msdata);
            silver = proto_util.readUInt(msdata);
        }
    }
}
