/*
 * Decodes six scalar fields from a MemoryStream: roleNum as a byte, score as a uint, and then
 * kill, assist, dead and hurtAdd as ushorts. getCode returns 0x3b05, which is 59 * 256 + 5.
 */
namespace Proto
{
    using PCustomDataType;
    using System.IO;
    using Sys = System;

    public class PvpLdRealRecordMsg_59_5 : BaseProto
    {
        public byte roleNum;
        public uint score;
        public ushort kill;
        public ushort assist;
        public ushort dead;
        public ushort hurtAdd;

        public static int getCode()
        {
            return 0x3b05;
        }

        public void read(MemoryStream msdata)
        {
            // The reads must follow the field order shown. Swapping any two of them would misalign
            // every value read after them.
            this.roleNum = proto_util.readUByte(msdata);
            this.score = proto_util.readUInt(msdata);
            this.kill = proto_util.readUShort(msdata);
            this.assist = proto_util.readUShort(msdata);
            this.dead = proto_util.readUShort(msdata);
            this.hurtAdd = proto_util.readUShort(msdata);
        }
    }
}
