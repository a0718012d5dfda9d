/*
 * Holds the holiday task list, filled by read through PHolidayTask.readLoop from the stream; the
 * message has no other fields.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    //永久日常和剩余活动日常信息
    [LuaCallCSharp]
    public class GiftHolidayTaskMsg_29_100 :BaseProto
    {
        /// <summary>
        /// Created at declaration so read always has a list to pass.
        /// </summary>
        public List<PCustomDataType.PHolidayTask> list = new List<PCustomDataType.PHolidayTask>();	//任务id列表 

        public static int getCode()
        {
            return 7524;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PHolidayTask.readLoop(msdata, list);

        }
    }
}
