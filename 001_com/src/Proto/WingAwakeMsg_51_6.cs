/*
 * Decodes the spirit beast awaken result: an id, an isUp flag read as a bool, the awaken bless
 * value and finally the result code. Unlike the other replies in these files, code comes last in
 * the stream, so read must keep this order.
 */
using System.IO;

namespace Proto
{
    /// <summary>
    /// 灵兽仕神目 输出
    /// </summary>
    public class WingAwakeMsg_51_6
    {
        public uint id;
        public bool isUp;
        public uint awakeBless;
        public ushort code;

        public WingAwakeMsg_51_6()
        {
        }

        public static int getCode()
        {
            return 13062;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.isUp = proto_util.readBool(msdata);
            this.awakeBless = proto_util.readUInt(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
