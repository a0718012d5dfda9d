/*
 * Decodes the guild boss round number and rest time, both read as unsigned integers, with the
 * round first.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//公会Boss轮次信息
public class GuildBossLoopAndTimeMsg_31_33 : BaseProto
{
	//Boss轮次
    public uint loop;
	//安全时间
    public uint restTime;

    public static int getCode()
    {
		
        // 7969 is 31 × 256 + 33.
        return 7969;
    }
    public void read(MemoryStream msdata)
    {
        loop = proto_util.readUInt(msdata);
		
        restTime = proto_util.readUInt(msdata);
    }
}
//tolua_end

}
