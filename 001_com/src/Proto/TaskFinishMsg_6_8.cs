/*
 * Decodes code as a ushort, then taskType and type as bytes, then a list of PGoodsSimple entries
 * into reward. getCode returns 0x608, which is 6 * 256 + 8.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class TaskFinishMsg_6_8 : BaseProto
    {
        public ushort code;
        public byte taskType;
        public byte type;
        public List<PGoodsSimple> reward = new List<PGoodsSimple>();

        public static int getCode()
        {
            return 0x608;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.taskType = proto_util.readUByte(msdata);
            this.type = proto_util.readUByte(msdata);
            // The reward list comes after all three scalar fields.
            PGoodsSimple.readLoop(msdata, this.reward);
        }
    }
}
