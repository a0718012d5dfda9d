/*
 * Decodes message 3619 by letting PKeyValue.readLoop read the stream into list, which starts
 * empty, so an instance that has not read anything holds no entries.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltRefineAddRateMsg_14_35 : BaseProto
    {
        public List<PKeyValue> list = new List<PKeyValue>();

        public static int getCode()
        {
            return 3619;
        }

        public void read(MemoryStream msdata)
        {
            PKeyValue.readLoop(msdata, list);
        }
    }
}
