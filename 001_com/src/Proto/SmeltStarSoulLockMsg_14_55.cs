/*
 * Decodes message 3639 into a ushort result code, a uint id and an isLock flag read by
 * proto_util.readBool, in that order.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStarSoulLockMsg_14_55 : BaseProto
    {
        public static int getCode()
        {
            return 3639;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            isLock = proto_util.readBool(msdata);
        }

        public ushort code;
        public uint id;
        public bool isLock;
    }
}
