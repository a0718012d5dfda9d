/*
 * Decodes score as a uint, five ushorts (kill, assist, dead, time, seqKill), a byte buffNum, and
 * finally a list of PPvpLdLog entries. getCode returns 0x3b04, which is 59 * 256 + 4.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class PvpLdRecordMsg_59_4 : BaseProto
    {
        public uint score;
        public ushort kill;
        public ushort assist;
        public ushort dead;
        public ushort time;
        public ushort seqKill;
        public byte buffNum;
        public List<PPvpLdLog> log = new List<PPvpLdLog>();

        public static int getCode()
        {
            return 0x3b04;
        }

        public void read(MemoryStream msdata)
        {
            this.score = proto_util.readUInt(msdata);
            this.kill = proto_util.readUShort(msdata);
            this.assist = proto_util.readUShort(msdata);
            this.dead = proto_util.readUShort(msdata);
            this.time = proto_util.readUShort(msdata);
            this.seqKill = proto_util.readUShort(msdata);
            this.buffNum = proto_util.readUByte(msdata);
            // The log list is read last, so it starts only after all seven scalar fields have been
            // taken from the stream.
            PPvpLdLog.readLoop(msdata, this.log);
        }
    }
}
