/*
 * Holds one lottery's draw details: read takes four unsigned ints, then the player's number list,
 * the history log and the draw log, strictly in field order.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    //抽奖详细信息
    [LuaCallCSharp]
    public class GiftLotteryDrawInfoMsg_29_97 :BaseProto
    {
        public uint id;	//抽奖活动ID 
        public uint remainDrawTimes;	//抽奖次数 
        /// <summary>
        /// An example of the rule above: with drawTimes set to 100, server draw counts of 100, 200
        /// and 300 each yield one winning number.
        /// </summary>
        public uint drawTimes;	//关于servreDrawTimes % drawTimes == 0, 全服每 drawTimes 次抽奖产生一个中奖号码(通知前端是多少次倍数) 
        public uint myDrawTimes;	//搜集玩家的抽奖次数 
        public List<uint> myNumList = new List<uint>();	//搜集玩家的中奖号码 
        public List<PCustomDataType.PLotteryHistoryLog> historyLog = new List<PCustomDataType.PLotteryHistoryLog>();	//历史中奖记录 
        public List<PCustomDataType.PLotteryDrawLog> drawLog = new List<PCustomDataType.PLotteryDrawLog>();	//抽奖记录 

        public static int getCode()
        {
            return 7521;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            remainDrawTimes = proto_util.readUInt(msdata);
            drawTimes = proto_util.readUInt(msdata);
            myDrawTimes = proto_util.readUInt(msdata);
            // The lists follow the scalars, and these three list reads must stay in this order to
            // match the stream.
            proto_util.readLoopUInt(msdata, myNumList);
            PCustomDataType.PLotteryHistoryLog.readLoop(msdata, historyLog);
            PCustomDataType.PLotteryDrawLog.readLoop(msdata, drawLog);

        }
    }
}
