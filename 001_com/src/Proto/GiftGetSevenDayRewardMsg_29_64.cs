/*
 * Decodes the seven-day task reward reply by reading the result code and then the task id, both
 * unsigned shorts, from the stream in that order.
 */
using System.IO;
using XLua;
namespace Proto
{
    //领取七日任务日常奖励结果
    [LuaCallCSharp]
    public class GiftGetSevenDayRewardMsg_29_64 :BaseProto
    {
        public ushort code;	//领取结果码 
        public ushort id;	//任务id 

        public static int getCode()
        {
            return 7488;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUShort(msdata);

        }
    }
}
