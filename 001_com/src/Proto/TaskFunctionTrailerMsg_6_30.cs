/*
 * Decodes a list of byte values into list from a MemoryStream. getCode returns 0x61e, which is 6 *
 * 256 + 30.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class TaskFunctionTrailerMsg_6_30 : BaseProto
    {
        public List<byte> list = new List<byte>();

        public static int getCode()
        {
            return 0x61e;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopUByte(msdata, this.list);
        }
    }
}
