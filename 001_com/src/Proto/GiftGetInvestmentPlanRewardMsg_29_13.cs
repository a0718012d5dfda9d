/*
 * Holds the reply to a copper, silver or diamond pack purchase, decoded from a memory stream by
 * read.
 */
using System.IO;
using XLua;
namespace Proto
{
    //购买铜、银、钻石礼包的返回
    [LuaCallCSharp]
    public class GiftGetInvestmentPlanRewardMsg_29_13 :BaseProto
    {
        public ushort id;	//10000铜、20000银、40000钻石 
        public ushort code;	//结果码 0成功 >0失败 

        public static int getCode()
        {
            return 7437;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The id must be read before the code because the stream is consumed in field order.
            id = proto_util.readUShort(msdata);
            code = proto_util.readUShort(msdata);

        }
    }
}
