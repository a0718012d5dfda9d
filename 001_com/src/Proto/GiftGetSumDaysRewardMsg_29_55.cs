using System.IO;
using XLua;
namespace Proto
{
    //领取累计登录奖励结果
    [LuaCallCSharp]
    public class GiftGetSumDaysRewardMsg_29_55 :BaseProto
    {
        public ushort code;	//结果码  0： 成功，1： 活动结束 2： 达不到领取条件 3： 不存在的奖励 10： 领取失败 
        public uint lastRewardId;	//成功领取的最后一个奖励ID 

        /// <summary>
        /// The code is 29 * 256 + 55 = 7479.
        /// </summary>
        public static int getCode()
        {
            return 7479;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The 2-byte code is read before the 4-byte lastRewardId. The id is the last reward
            // claimed, which need not be the only one.
            code = proto_util.readUShort(msdata);
            lastRewardId = proto_util.readUInt(msdata);

        }
    }
}
