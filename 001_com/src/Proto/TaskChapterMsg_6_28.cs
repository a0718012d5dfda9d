/*
 * Decodes a list of uint values into rewardList from a MemoryStream. getCode returns 0x61c, which
 * is 6 * 256 + 28.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class TaskChapterMsg_6_28 : BaseProto
    {
        public List<uint> rewardList = new List<uint>();

        public static int getCode()
        {
            return 0x61c;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopUInt(msdata, this.rewardList);
        }
    }
}
