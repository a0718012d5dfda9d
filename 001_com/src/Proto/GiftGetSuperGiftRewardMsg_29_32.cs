using System.IO;
using XLua;
namespace Proto
{
    //领取至尊计划档位奖励返回
    [LuaCallCSharp]
    public class GiftGetSuperGiftRewardMsg_29_32 :BaseProto
    {
        public ushort code;	//结果码	0成功 1未激活 2没有该活动 3已领取 4挡位错误 5条件不足 10未激活 
        public uint id;	//领取的档的ID 
        public byte index;	//领取的档的下标

        /// <summary>
        /// The code is 29 * 256 + 32 = 7456.
        /// </summary>
        public static int getCode()
        {
            return 7456;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The reads are code, then a 4-byte id, then a 1-byte index. The id and index both
            // identify the tier that was claimed.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            index = proto_util.readUByte(msdata);

        }
    }
}
