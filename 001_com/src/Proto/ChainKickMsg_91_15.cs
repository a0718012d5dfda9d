/*
 * Decodes a kick notice as a result code followed by the kicked role's id. getCode gives 91 * 256
 * + 15 = 23311.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// A role kicked from the room.
    /// </summary>
    public class ChainKickMsg_91_15 : BaseProto
    {
        public ushort code;
        public ulong rid;

        public static int getCode()
        {
            return 23311;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            rid = proto_util.readULong(msdata);
        }
    }
}
