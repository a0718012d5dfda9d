using System.IO;
using XLua;
namespace Proto
{
    //领取在线礼包结果
    [LuaCallCSharp]
    public class GiftGetOnlineGiftMsg_29_6 :BaseProto
    {
        public ushort code;	//结果码 0成功 1.领取时间不足 2.礼包尚未开启 3.已经领取 	10.未知错误 
        public byte type;	//1.新手礼包 2.高级礼包 3.贵族礼包 

        /// <summary>
        /// The code is 29 * 256 + 6 = 7430.
        /// </summary>
        public static int getCode()
        {
            return 7430;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The ushort code comes before the byte type, 3 bytes in total. The read order must
            // match the server's layout.
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);

        }
    }
}
