/*
 * Reads a level-reward reply: read takes code and then lvl, both ushort, in that order. getCode
 * returns 23049, which is 90 * 256 + 9.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The answer to taking a level reward.
    /// </summary>
    public class ResourceDomainGetLvlRewardMsg_90_9 : BaseProto
    {
        public ushort code;
        public ushort lvl;

        public static int getCode()
        {
            return 23049;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            lvl = proto_util.readUShort(msdata);
        }
    }
}
