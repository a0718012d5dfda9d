/*
 * Decodes a message that starts with a one-byte repos value. The rest of the stream is then
 * handed, together with list, to PCustomDataType.PSoul.readLoop. getCode returns 0x5101.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using XLua;

    [Hotfix]
    public class SoulInfoMsg_81_1 : BaseProto
    {
        public byte repos;
        public List<PCustomDataType.PSoul> list = new List<PCustomDataType.PSoul>();

        [Inject]
        public static int getCode()
        {
            return 0x5101;
        }

        [Inject]
        public void read(MemoryStream msdata)
        {
            this.repos = proto_util.readUByte(msdata);
            PCustomDataType.PSoul.readLoop(msdata, this.list);
        }
    }
}
