using System.IO;
using XLua;
namespace Proto
{
    //领取培养计划阶段奖励返回
    [LuaCallCSharp]
    public class GiftGetPayActivityRewardMsg_29_16 :BaseProto
    {
        public ushort code;	//0成功 1未激活 2没有该活动 3已领取 4条件不足 5挡位错误 10未知错误 
        public uint id;	//活动ID 
        public byte index;	//第几个档 

        /// <summary>
        /// The code is 29 * 256 + 16 = 7440.
        /// </summary>
        public static int getCode()
        {
            return 7440;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The reads are code (2 bytes), id (4 bytes), then index (1 byte). index is a single
            // byte, so it holds at most 255 tiers.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            index = proto_util.readUByte(msdata);

        }
    }
}
