/*
 * Decodes a guild application reply, reading a status code and then the guild ID from the stream
 * in that order.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//公会申请
public class GuildApproveMsg_31_11 : BaseProto
{
    public ushort code;
	//公会ID(0表示全部公会)
    public uint guildId;

    public static int getCode()
    {
		
        // 7947 is 31 × 256 + 11.
        return 7947;
    }
    public void read(MemoryStream msdata)
    {
		
        code = proto_util.readUShort(msdata);
		
        guildId = proto_util.readUInt(msdata);
    }
}
//tolua_end

}
