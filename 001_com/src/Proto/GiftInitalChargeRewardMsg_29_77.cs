using System.IO;
using XLua;
namespace Proto
{
    //首充返回
    [LuaCallCSharp]
    public class GiftInitalChargeRewardMsg_29_77 :BaseProto
    {
        public ushort code;	//0成功 1未开启 2没有该档 3挡条件不足 4已领取 10未知错误 
        public byte id;	//第几档的秘钥 

        /// <summary>
        /// The code is 29 * 256 + 77 = 7501.
        /// </summary>
        public static int getCode()
        {
            return 7501;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The 2-byte code is read, then a 1-byte tier number. Tier numbers therefore cannot
            // exceed 255.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUByte(msdata);

        }
    }
}
