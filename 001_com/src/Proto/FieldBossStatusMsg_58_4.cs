/*
 * Decodes a list of PKeyValue pairs from a MemoryStream into list through PKeyValue.readLoop.
 * getCode returns 0x3a04, which is 58 * 256 + 4.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class FieldBossStatusMsg_58_4 : BaseProto
    {
        public List<PKeyValue> list = new List<PKeyValue>();

        public static int getCode()
        {
            return 0x3a04;
        }

        public void read(MemoryStream msdata)
        {
            PKeyValue.readLoop(msdata, this.list);
        }
    }
}
