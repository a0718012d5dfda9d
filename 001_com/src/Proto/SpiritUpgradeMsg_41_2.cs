/*
 * Decodes message 41_2, whose code 10498 equals 41*256 + 2, by reading a ushort code and then a
 * ushort spiritId from the stream, in that order.
 */
using System.IO;

namespace Proto
{
    public class SpiritUpgradeMsg_41_2: BaseProto
    {
        //精灵升级
        //send to client->41_2
        public ushort code;
        public ushort spiritId;
        
        public static int getCode()
        {
            return 10498;
        }
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            spiritId = proto_util.readUShort(msdata);
        }
    }
}
