/*
 * Holds basic info for active lotteries; read passes the stream and the list to PLottery.readLoop
 * and reads nothing else.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    //激活的抽奖活动基本信息
    [LuaCallCSharp]
    public class GiftLotteryBasicInfoMsg_29_96 :BaseProto
    {
        /// <summary>
        /// Initialized here so readLoop receives a non-null list.
        /// </summary>
        public List<PCustomDataType.PLottery> list = new List<PCustomDataType.PLottery>();	//激活的抽奖活动基本信息列表 

        public static int getCode()
        {
            return 7520;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PLottery.readLoop(msdata, list);

        }
    }
}
