using System.IO;
using XLua;
namespace Proto
{
    //玩家领取节日日常活动任务的奖励返回
    [LuaCallCSharp]
    public class GiftHolidayTaskRewardMsg_29_101 :BaseProto
    {
        public ushort code;	//  0成功 1非节日模式的日常 2配置表中不存在该任务 3不能领取奖励 4已经领取 5累计值未达领取要求 10失败 
        public uint id;	//任务id 0:领取日常活动奖励 
        public byte index;	//第几个奖励 

        /// <summary>
        /// The code is 29 * 256 + 101 = 7525.
        /// </summary>
        public static int getCode()
        {
            return 7525;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The reads are code (2 bytes), id (4 bytes), then index (1 byte). An id of 0 refers
            // to the daily activity reward, not to a task.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            index = proto_util.readUByte(msdata);

        }
    }
}
