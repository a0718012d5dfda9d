/*
 * Decodes the guild boss ranking: the batch ID byte comes first, and then PGuildBossRank.readLoop
 * adds the rank entries to rankList.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//公会BOSS排行榜
public class GuildBossRankInfoMsg_31_28 : BaseProto
{
	//批次ID(PBuffCsv 1 ~ N)
    public byte seqId;
    public List<PCustomDataType.PGuildBossRank> rankList = new List<PCustomDataType.PGuildBossRank>();

    public static int getCode()
    {
		
        // 7964 is 31 × 256 + 28.
        return 7964;
    }
    public void read(MemoryStream msdata)
    {
		
        seqId = proto_util.readUByte(msdata);
		
        PGuildBossRank.readLoop(msdata, rankList);
    }
}
//tolua_end

}
