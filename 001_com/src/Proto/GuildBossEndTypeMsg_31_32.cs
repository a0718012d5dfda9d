/*
 * Decodes how a guild boss fight ended, as a single type byte.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class GuildBossEndTypeMsg_31_32 : BaseProto
{
	//1未完成 2成功 3失败
    public byte type;

    public static int getCode()
    {
		
        // 7968 is 31 × 256 + 32.
        return 7968;
    }
    public void read(MemoryStream msdata)
    {
        type = proto_util.readUByte(msdata);
    }
}
//tolua_end

}
