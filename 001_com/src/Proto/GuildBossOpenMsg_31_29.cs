/*
 * Decodes the reply to opening a guild boss: a status code, then the batch ID byte.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//开启BOSS
public class GuildBossOpenMsg_31_29 : BaseProto
{
    public ushort code;
	//批次ID(PBuffCsv 1 ~ N)
    public byte seqId;

    public static int getCode()
    {
		
        // 7965 is 31 × 256 + 29.
        return 7965;
    }
    public void read(MemoryStream msdata)
    {
		
        code = proto_util.readUShort(msdata);
		
        seqId = proto_util.readUByte(msdata);
    }
}
//tolua_end

}
