/*
 * Decodes a guild auction reply, reading the status code and then the auction ID from the stream.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//公会拍卖物
public class GuildAuctionMsg_31_52 : BaseProto
{
	//协议码
    public ushort code;
	//竞拍ID
    public uint id;

    public static int getCode()
    {
		
        // 7988 is 31 × 256 + 52.
        return 7988;
    }
    public void read(MemoryStream msdata)
    {
		
        code = proto_util.readUShort(msdata);
		
        id = proto_util.readUInt(msdata);
    }
}
//tolua_end

}
