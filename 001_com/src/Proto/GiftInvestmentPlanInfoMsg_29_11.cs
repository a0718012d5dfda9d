/*
 * Holds investment plan info: read takes the isUpdate flag first, then hands the stream to
 * PInvestment.readLoop for the info list.
 */
using System.IO;
using System.Collections.Generic;
using XLua;
namespace Proto
{
    //培养计划礼包信息 ，进入界面的时候会推送
    [LuaCallCSharp]
    public class GiftInvestmentPlanInfoMsg_29_11 :BaseProto
    {
        public bool isUpdate;	//是否刷新
        /// <summary>
        /// Initialized at declaration so readLoop receives a non-null list.
        /// </summary>
        public List<PCustomDataType.PInvestment> info = new List<PCustomDataType.PInvestment>();

        public static int getCode()
        {
            return 7435;
        }

        /// <summary>
        /// read:bytes[] -> ms -> C#处理
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            // The flag precedes the list in the stream.
            isUpdate = proto_util.readBool(msdata);
            PCustomDataType.PInvestment.readLoop(msdata, info);

        }
    }
}
