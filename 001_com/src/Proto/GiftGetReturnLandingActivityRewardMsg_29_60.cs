using System.IO;
using XLua;
namespace Proto
{
    //领取重返奖励结果
    [LuaCallCSharp]
    public class GiftGetReturnLandingActivityRewardMsg_29_60 :BaseProto
    {
        public ushort code;	//结果码 0： 成功 1： 活动结束 2： 条件不符合 3： 已领取奖励 4： 奖励不存在 5： 类型错误 10： 领取失败 
        public uint id;	//活动ID 
        public byte day;	//天数
        public byte type;	//领奖励类型  1：领取每天回馈奖励，2：领取全勤奖励，3：领取超值奖励 

        /// <summary>
        /// The code is 29 * 256 + 60 = 7484.
        /// </summary>
        public static int getCode()
        {
            return 7484;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The layout is code (2 bytes), id (4 bytes), day (1 byte), type (1 byte), 8 bytes in
            // total. day and type are both bytes, so only the read order tells them apart.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            day = proto_util.readUByte(msdata);
            type = proto_util.readUByte(msdata);

        }
    }
}
