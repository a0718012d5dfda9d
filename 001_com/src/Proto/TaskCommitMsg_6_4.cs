/*
 * Decodes code as a ushort and taskId and nextId as uints, then two lists: uint values into
 * visible and PGoodsSimple entries into reward. getCode returns 0x604, which is 6 * 256 + 4.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class TaskCommitMsg_6_4 : BaseProto
    {
        public ushort code;
        public uint taskId;
        public uint nextId;
        public List<uint> visible = new List<uint>();
        public List<PGoodsSimple> reward = new List<PGoodsSimple>();

        public static int getCode()
        {
            return 0x604;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.taskId = proto_util.readUInt(msdata);
            this.nextId = proto_util.readUInt(msdata);
            // The two lists lie back to back, so visible must be read completely before reward.
            proto_util.readLoopUInt(msdata, this.visible);
            PGoodsSimple.readLoop(msdata, this.reward);
        }
    }
}
