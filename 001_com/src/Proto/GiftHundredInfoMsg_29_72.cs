/*
 * Holds the hundred-day celebration entries; read passes the stream and the list to
 * PHundredGift.readLoop and reads nothing else.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    //百日庆典信息
    [LuaCallCSharp]
    public class GiftHundredInfoMsg_29_72 :BaseProto
    {
        /// <summary>
        /// Initialized at declaration so the list is non-null before read runs.
        /// </summary>
        public List<PCustomDataType.PHundredGift> list = new List<PCustomDataType.PHundredGift>();

        public static int getCode()
        {
            return 7496;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PHundredGift.readLoop(msdata, list);

        }
    }
}
