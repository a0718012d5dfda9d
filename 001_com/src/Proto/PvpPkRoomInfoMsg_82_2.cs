/*
 * Decodes a room message. read takes the unsigned 32-bit id first, then passes the stream and
 * players to PPkPlayer.readLoop. getCode returns 0x5202.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using XLua;

    [Hotfix]
    public class PvpPkRoomInfoMsg_82_2 : BaseProto
    {
        public uint id;
        public List<PPkPlayer> players = new List<PPkPlayer>();

        [Inject]
        public static int getCode()
        {
            return 0x5202;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            PPkPlayer.readLoop(msdata, this.players);
        }
    }
}
