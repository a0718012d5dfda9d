/*
 * Decodes a list of PKeyValue pairs into times from a MemoryStream. getCode returns 0x619, which
 * is 6 * 256 + 25.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class TaskFreeRefreshTimesMsg_6_25 : BaseProto
    {
        public List<PKeyValue> times = new List<PKeyValue>();

        public static int getCode()
        {
            return 0x619;
        }

        public void read(MemoryStream msdata)
        {
            PKeyValue.readLoop(msdata, this.times);
        }
    }
}
