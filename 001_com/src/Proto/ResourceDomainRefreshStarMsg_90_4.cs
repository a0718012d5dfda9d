namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The answer to refreshing a domain's star.
    /// </summary>
    public class ResourceDomainRefreshStarMsg_90_4 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 23044;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
