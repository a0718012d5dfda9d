/*
 * Decodes the feed reply: a result code followed by growDelta, a key-value list filled by
 * PKeyValue.readLoop. The constructor creates growDelta because read passes the existing list
 * instead of assigning one.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 死装唤醒 输出
    /// </summary>
    public class WingFeedMsg_51_3
    {
        public ushort code;
        public List<PCustomDataType.PKeyValue> growDelta;

        public WingFeedMsg_51_3()
        {
            this.growDelta = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode()
        {
            return 13059;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, this.growDelta);
        }
    }
}
