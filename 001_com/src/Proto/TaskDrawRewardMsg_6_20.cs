/*
 * Decodes a byte type and then a list of PGoodsSimple entries from a MemoryStream. getCode returns
 * 0x614, which is 6 * 256 + 20.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class TaskDrawRewardMsg_6_20 : BaseProto
    {
        public byte type;
        public List<PGoodsSimple> list = new List<PGoodsSimple>();

        public static int getCode()
        {
            return 0x614;
        }

        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            PGoodsSimple.readLoop(msdata, this.list);
        }
    }
}
