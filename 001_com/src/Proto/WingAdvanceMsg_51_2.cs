/*
 * Decodes the result of advancing the spirit beast. read takes, in this order, the result code,
 * the level and star bytes, the bless value, bless expiry, bless count and the isDouble byte. Any
 * field added or moved must sit at the same position as in the stream layout, or every later field
 * is misread.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 灵兽进阶 输出
    /// </summary>
    public class WingAdvanceMsg_51_2 : BaseProto
    {
        public ushort code;
        public byte lvl;
        public byte star;
        public uint bless;
        public uint blessExpire;
        public uint blessCount;
        public byte isDouble;

        public WingAdvanceMsg_51_2()
        {
        }

        public static int getCode()
        {
            return 13058;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.lvl = proto_util.readUByte(msdata);
            this.star = proto_util.readUByte(msdata);
            this.bless = proto_util.readUInt(msdata);
            this.blessExpire = proto_util.readUInt(msdata);
            this.blessCount = proto_util.readUInt(msdata);
            this.isDouble = proto_util.readUByte(msdata);
        }
    }
}
