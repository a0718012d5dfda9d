/*
 * Decodes the seven-day daily reward reply: read takes an unsigned short result code, then one
 * byte for the day number, in that order.
 */
using System.IO;
using XLua;
namespace Proto
{
    //领取七日任务每天奖励结果
    [LuaCallCSharp]
    public class GiftGetSevenDayDailyRewardMsg_29_66 :BaseProto
    {
        public ushort code;	//结果码 
        public byte days;	//领取了第几天任务 

        public static int getCode()
        {
            return 7490;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // A single byte caps the day value at 255.
            days = proto_util.readUByte(msdata);

        }
    }
}
