using System.IO;
using XLua;
namespace Proto
{
    //登录奖励领取结果
    [LuaCallCSharp]
    public class GiftGetLoginActivityMsg_29_44 :BaseProto
    {
        public ushort code;	//结果码  0： 成功 1： 活动结束 2： 条件不符合 3： 已领取奖励 4： 奖励不存在 10： 领取失败 
        public uint id;	//活动ID 
        public byte day;	//天数 
        public uint restTime;	//活动剩余时间 (秒)，0：活动结束 

        /// <summary>
        /// The code is 29 * 256 + 44 = 7468.
        /// </summary>
        public static int getCode()
        {
            return 7468;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The reads total 2 + 4 + 1 + 4 = 11 bytes, in this order. A restTime of 0 means the
            // activity has ended.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            day = proto_util.readUByte(msdata);
            restTime = proto_util.readUInt(msdata);

        }
    }
}
