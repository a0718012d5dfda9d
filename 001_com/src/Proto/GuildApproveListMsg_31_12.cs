/*
 * Decodes the guild application list reply: a status code, then the applicant entries, which
 * PGuildApplyMember.readLoop adds to list.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//公会申请列表
public class GuildApproveListMsg_31_12 : BaseProto
{
    public ushort code;
    /// <summary>
    /// Created along with the object, so read never passes a null list to readLoop.
    /// </summary>
    public List<PCustomDataType.PGuildApplyMember> list = new List<PCustomDataType.PGuildApplyMember>();

    public static int getCode()
    {
		
        // 7948 is 31 × 256 + 12.
        return 7948;
    }
    public void read(MemoryStream msdata)
    {
		
        code = proto_util.readUShort(msdata);
		
        PGuildApplyMember.readLoop(msdata, list);
    }
}
//tolua_end

}
