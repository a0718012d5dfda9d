/*
 * Decodes a three-field body read in order: an unsigned 16-bit code, a one-byte oldMonster and an
 * unsigned 32-bit id. getCode returns 0x5106.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class SoulHuntMsg_81_6 : BaseProto
    {
        public ushort code;
        public byte oldMonster;
        public uint id;

        [Inject]
        public static int getCode()
        {
            return 0x5106;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.oldMonster = proto_util.readUByte(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }
}
