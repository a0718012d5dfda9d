/*
 * Decodes a list of PPvpLdUpdate entries from a MemoryStream into info. getCode returns 0x3b06,
 * which is 59 * 256 + 6.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class PvpLdRecordUpdateMsg_59_6 : BaseProto
    {
        public List<PPvpLdUpdate> info = new List<PPvpLdUpdate>();

        public static int getCode()
        {
            return 0x3b06;
        }

        public void read(MemoryStream msdata)
        {
            PPvpLdUpdate.readLoop(msdata, this.info);
        }
    }
}
