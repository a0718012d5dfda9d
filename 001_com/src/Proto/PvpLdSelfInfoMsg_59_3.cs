/*
 * Decodes pos as a byte, score as a uint and kill as a ushort, and then fills rewardState with a
 * list of ushorts. getCode returns 0x3b03, which is 59 * 256 + 3.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class PvpLdSelfInfoMsg_59_3 : BaseProto
    {
        public byte pos;
        public uint score;
        public ushort kill;
        public List<ushort> rewardState = new List<ushort>();

        public static int getCode()
        {
            return 0x3b03;
        }

        public void read(MemoryStream msdata)
        {
            this.pos = proto_util.readUByte(msdata);
            this.score = proto_util.readUInt(msdata);
            this.kill = proto_util.readUShort(msdata);
            // rewardState is read last, after all three scalar fields.
            proto_util.readLoopUShort(msdata, this.rewardState);
        }
    }
}
