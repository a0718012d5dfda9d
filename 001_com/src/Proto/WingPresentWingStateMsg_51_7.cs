/*
 * Decodes a data update for presented spirit beasts as one key-value list, which read fills
 * through PKeyValue.readLoop. The constructor creates the list because read passes it in rather
 * than assigning one.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 赠送角色灵兽数据更新 输出
    /// </summary>
    public class WingPresentWingStateMsg_51_7
    {
        public List<PCustomDataType.PKeyValue> list;

        public WingPresentWingStateMsg_51_7()
        {
            this.list = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode()
        {
            return 13063;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PKeyValue.readLoop(msdata, this.list);
        }
    }
}
