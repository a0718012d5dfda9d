/*
 * Decodes guild boss reward data: one unsigned short followed by two unsigned integers, read in
 * declaration order.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//奖励界面数据
public class GuildBossRewardMsg_31_31 : BaseProto
{
	//下次奖励剩余次数
    public ushort restEnterTimes;
	//我的伤害
    public uint myDamge;
	//奖励数量
    public uint goldReward;

    public static int getCode()
    {
		
        // 7967 is 31 × 256 + 31.
        return 7967;
    }
    public void read(MemoryStream msdata)
    {
		
        restEnterTimes = proto_util.readUShort(msdata);
		
        myDamge = proto_util.readUInt(msdata);
		
        goldReward = proto_util.readUInt(msdata);
    }
}
//tolua_end

}
