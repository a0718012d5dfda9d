/*
 * Decodes a bool isUpdate and then a list of uint values from a MemoryStream. getCode returns
 * 0x61b, which is 6 * 256 + 27.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class TaskElixirInfoMsg_6_27 : BaseProto
    {
        public bool isUpdate;
        public List<uint> list = new List<uint>();

        public static int getCode()
        {
            return 0x61b;
        }

        public void read(MemoryStream msdata)
        {
            this.isUpdate = proto_util.readBool(msdata);
            proto_util.readLoopUInt(msdata, this.list);
        }
    }
}
