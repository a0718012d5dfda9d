/*
 * Carries the reply to claiming a gift pack: a result code, a pack type and the goods granted,
 * decoded in that order from one stream by read.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    //领取礼包返回
    [LuaCallCSharp]
    public class GiftGetMsg_29_2 :BaseProto
    {
        public ushort code;	//结果码 0成功 1.不是新手 2.已经领取过 
        public ushort type;	//类型.10：新手礼包 
        /// <summary>
        /// Initialized here so the list exists before read hands it to readLoop.
        /// </summary>
        public List<PCustomDataType.PGoodsSimple> goods = new List<PCustomDataType.PGoodsSimple>();	//得到的物品，1：道具，2：装备，3：资源，4：卡牌 

        public static int getCode()
        {
            return 7426;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUShort(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, goods);

        }
    }
}
