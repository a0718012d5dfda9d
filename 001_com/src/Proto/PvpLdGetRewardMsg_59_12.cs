/*
 * Decodes a ushort code and then a list of ushort ids from a MemoryStream. getCode returns 0x3b0c,
 * which is 59 * 256 + 12.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class PvpLdGetRewardMsg_59_12 : BaseProto
    {
        public ushort code;
        public List<ushort> id = new List<ushort>();

        public static int getCode()
        {
            return 0x3b0c;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            // The id list is read only after code, which matches the order the bytes were written.
            proto_util.readLoopUShort(msdata, this.id);
        }
    }
}
