/*
 * Holds the cumulative login count and the last claimed reward id, read in that order as two
 * unsigned ints.
 */
using System.IO;
using XLua;
namespace Proto
{
    //累计登录奖励信息
    [LuaCallCSharp]
    public class GiftLoginSumDaysInfoMsg_29_54 :BaseProto
    {
        public uint sum;	//累计登录的天数 
        public uint lastRewardId;	//玩家已领取的最后一个奖励的ID 

        public static int getCode()
        {
            return 7478;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            sum = proto_util.readUInt(msdata);
            // Read after sum, since reordering would swap the two values.
            lastRewardId = proto_util.readUInt(msdata);

        }
    }
}
