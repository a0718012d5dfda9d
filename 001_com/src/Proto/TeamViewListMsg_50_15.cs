/*
 * Decodes the team list reply. read takes a map id, then PTeamSnapshot.readLoop fills the snapshot
 * list from the remaining stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 队伍查看列表回应 输出
    /// </summary>
    public class TeamViewListMsg_50_15 : BaseProto
    {
        public uint mapId;
        public List<PCustomDataType.PTeamSnapshot> list;

        public TeamViewListMsg_50_15()
        {
            // Created up front because read passes this list to readLoop rather than assigning
            // one.
            this.list = new List<PCustomDataType.PTeamSnapshot>();
        }

        public static int getCode()
        {
            return 12815;
        }

        public void read(MemoryStream msdata)
        {
            this.mapId = proto_util.readUInt(msdata);
            PCustomDataType.PTeamSnapshot.readLoop(msdata, this.list);
        }
    }
}
