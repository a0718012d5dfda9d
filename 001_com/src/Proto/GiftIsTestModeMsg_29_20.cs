/*
 * Decodes a test mode flag: read takes one boolean from the stream into status and nothing else.
 */
using System.IO;
using XLua;
namespace Proto
{
    //测试模式
    [LuaCallCSharp]
    public class GiftIsTestModeMsg_29_20 :BaseProto
    {
        public bool status;

        public static int getCode()
        {
            return 7444;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            status = proto_util.readBool(msdata);

        }
    }
}
