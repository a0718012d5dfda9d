/*
 * Decodes the VIP tier reward reply, where read takes the type byte before the result code.
 */
using System.IO;
using XLua;
namespace Proto
{
    //领取升级至尊vip的结果
    [LuaCallCSharp]
    public class GiftGetVipPayRewardMsg_29_10 :BaseProto
    {
        public byte type;	//领取的vip类型0：铜、1：银、2：金、3：钻 
        public ushort code;	//领取结果码，0：成功 1：vip等级不足 2：已经领取过 

        public static int getCode()
        {
            return 7434;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The order matters, because swapping these reads would misparse both fields.
            type = proto_util.readUByte(msdata);
            code = proto_util.readUShort(msdata);

        }
    }
}
