/*
 * Holds login reward status: read takes the current day as one byte, then a byte list of claim
 * states, in that order.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    //登录奖励信息
    [LuaCallCSharp]
    public class GiftLoginGiftStatusMsg_29_0 :BaseProto
    {
        public byte day;	//当前登录天数 
        /// <summary>
        /// Initialized here so readLoopUByte receives a non-null list.
        /// </summary>
        public List<byte> status = new List<byte>();	//领取状态 0：可领不可领 1：未领 2：已领 

        public static int getCode()
        {
            return 7424;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            day = proto_util.readUByte(msdata);
            proto_util.readLoopUByte(msdata, status);

        }
    }
}
