/*
 * Reads a ushort code and then a run of PKeyValue entries, which PKeyValue.readLoop places into
 * info.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class StarMazeRefreshExchangeMsg_74_5 : BaseProto
    {
        public StarMazeRefreshExchangeMsg_74_5()
        {
            // The list exists from construction, so read can pass it straight to readLoop and info
            // is never null.
            info = new List<PKeyValue>();
        }

        public static int getCode()
        {
            return 18949;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PKeyValue.readLoop(msdata, info);
        }

        public ushort code;
        public List<PKeyValue> info;
    }
}
