using System.IO;
using XLua;
namespace Proto
{
    //抽奖结果返回
    [LuaCallCSharp]
    public class GiftLotteryDrawMsg_29_98 :BaseProto
    {
        public ushort code;	//0：成功返回 1：抽取个数错误(0或超过上限) 2：条件不足 3：该抽奖活动已经过期 4：不存在该抽奖活动 5：参数为空指针 6：领取的物资运输品空指针 7：插入抽奖历史记录出错 10：未知错误 

        /// <summary>
        /// The code is 29 * 256 + 98 = 7522.
        /// </summary>
        public static int getCode()
        {
            return 7522;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The body is only the 2-byte result code. A 1 means a draw count of 0 or one above
            // the limit.
            code = proto_util.readUShort(msdata);

        }
    }
}
