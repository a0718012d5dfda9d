/*
 * Holds unclaimed level gift types as a byte list, filled by readLoopUByte, which is the only read
 * this message performs.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    //等级礼包信息
    [LuaCallCSharp]
    public class GiftLevelGiftMsg_29_7 :BaseProto
    {
        /// <summary>
        /// Initialized here so readLoopUByte receives a non-null list.
        /// </summary>
        public List<byte> typeList = new List<byte>();	//未领取的等级礼包类型 1.新手 2.加级礼包 3.贵族礼包 

        public static int getCode()
        {
            return 7431;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            proto_util.readLoopUByte(msdata, typeList);

        }
    }
}
