/*
 * Holds login reward activities; read hands the stream and the info list to
 * PLoginActivity.readLoop and reads nothing else.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    //登录奖励活动信息 , 玩家如果没有购买，infos为空数组
    [LuaCallCSharp]
    public class GiftLoginActivityMsg_29_43 :BaseProto
    {
        /// <summary>
        /// Created at declaration, so it is non-null before read runs.
        /// </summary>
        public List<PCustomDataType.PLoginActivity> info = new List<PCustomDataType.PLoginActivity>();	//各种登录奖励活动 

        public static int getCode()
        {
            return 7467;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PLoginActivity.readLoop(msdata, info);

        }
    }
}
