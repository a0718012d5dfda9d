namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The answer to finishing an exploit at once.
    /// </summary>
    public class ResourceDomainQuickFinishMsg_90_6 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 23046;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
