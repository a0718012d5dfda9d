/*
 * Decodes a fixed record with no lists: roleNum as a byte, score as a uint, then kill, assist,
 * dead and hurtAdd as four ushorts.
 */
namespace Proto
{
    using System.IO;

    public class KingWarRealRecordMsg_65_14 : BaseProto
    {
        public byte roleNum;
        public uint score;
        public ushort kill;
        public ushort assist;
        public ushort dead;
        public ushort hurtAdd;

        public static int getCode() => 
            0x410E;

        public void read(MemoryStream msdata)
        {
            // The order of these reads sets the expected layout; adding or moving a read shifts
            // every value after it.
            this.roleNum = proto_util.readUByte(msdata);
            this.score = proto_util.readUInt(msdata);
            this.kill = proto_util.readUShort(msdata);
            this.assist = proto_util.readUShort(msdata);
            this.dead = proto_util.readUShort(msdata);
            this.hurtAdd = proto_util.readUShort(msdata);
        }
    }
}
