using System.IO;
using XLua;
namespace Proto
{
    //登录奖励领取结果
    [LuaCallCSharp]
    public class GiftGetLoginGiftMsg_29_1 :BaseProto
    {
        public ushort code;	//结果码 0领取成功 1领取条件不足。未开启？2领取失败。已领取？ 3没有该天数的奖励 
        public byte day;	//第几天的登录奖励 

        /// <summary>
        /// The code is 29 * 256 + 1 = 7425.
        /// </summary>
        public static int getCode()
        {
            return 7425;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The 2-byte code is read first, then the 1-byte day. A different order would garble
            // both values.
            code = proto_util.readUShort(msdata);
            day = proto_util.readUByte(msdata);

        }
    }
}
