using System.IO;
using XLua;
namespace Proto
{
    //领取升级礼包结果
    [LuaCallCSharp]
    public class GiftGetLevelGiftMsg_29_8 :BaseProto
    {
        public ushort code;	//结果码 0成功 1等级不足 2没有该礼包 3已领取 10未知错误 
        public byte type;	//1.新手礼包 2.高级礼包 3.贵族礼包 

        /// <summary>
        /// The code is 29 * 256 + 8 = 7432, from the module and sub-number in the class name.
        /// </summary>
        public static int getCode()
        {
            return 7432;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The 2-byte code comes before the 1-byte type. Changing either width or the order
            // shifts the whole read.
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);

        }
    }
}
