/*
 * Decodes an unsigned 16-bit code followed by two unsigned 32-bit values, soulId and eatExp. They
 * must be read in that order, because each read advances the shared stream.
 */
namespace Proto
{
    using System.IO;
    using XLua;

    [Hotfix]
    public class SoulOneKeyHuntMsg_81_11 : BaseProto
    {
        public ushort code;
        public uint soulId;
        public uint eatExp;

        [Inject]
        public static int getCode()
        {
            return 0x510b;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.soulId = proto_util.readUInt(msdata);
            this.eatExp = proto_util.readUInt(msdata);
        }
    }
}
