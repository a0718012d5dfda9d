/*
 * Reads the taken level rewards: readLoopUShort fills list, which is created empty up front so
 * read has a list to fill. getCode returns 23048, which is 90 * 256 + 8.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The level rewards already taken.
    /// </summary>
    public class ResourceDomainLvlRewardInfoMsg_90_8 : BaseProto
    {
        public List<ushort> list = new List<ushort>();

        public static int getCode()
        {
            return 23048;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopUShort(msdata, list);
        }
    }
}
