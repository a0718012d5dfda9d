/*
 * Holds first-charge tier state as two byte lists, active then done, each filled by readLoopUByte
 * from the stream in that order.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    /// <summary>
    /// Marks the class for XLua so that Lua scripts can call it.
    /// </summary>
    [LuaCallCSharp]
    public class GiftInitalChargeMsg_29_76 :BaseProto
    {
        public List<byte> active = new List<byte>();	//已激活档次,第几个元素则表示几档 
        public List<byte> done = new List<byte>();	//已领取档次，第几个元素则表示几档 

        public static int getCode()
        {
            return 7500;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            proto_util.readLoopUByte(msdata, active);
            proto_util.readLoopUByte(msdata, done);

        }
    }
}
