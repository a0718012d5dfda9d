namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The answer to joining a room: the room and its players.
    /// </summary>
    public class ChainJoinRoomMsg_91_4 : BaseProto
    {
        public ushort code;
        public ushort roomId;
        public List<PChainPlayer> list = new List<PChainPlayer>();

        public static int getCode()
        {
            return 23300;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roomId = proto_util.readUShort(msdata);
            PChainPlayer.readLoop(msdata, list);
        }
    }
}
