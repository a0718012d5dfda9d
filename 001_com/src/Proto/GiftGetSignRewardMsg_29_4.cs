/*
 * Decodes the daily sign-in reward reply, which carries only an unsigned short result code read
 * from the stream.
 */
using System.IO;
using XLua;
namespace Proto
{
    //领取每日签到奖励结果
    [LuaCallCSharp]
    public class GiftGetSignRewardMsg_29_4 :BaseProto
    {
        public ushort code;	//结果码 0领取成功 1领取条件不足。开启活动？2领取失败。已领取？ 

        public static int getCode()
        {
            return 7428;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // Consumes exactly one unsigned short and reads nothing else.
            code = proto_util.readUShort(msdata);

        }
    }
}
