namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The resource domains, and whether this is an update of some.
    /// </summary>
    public class ResourceDomainInfoMsg_90_1 : BaseProto
    {
        public bool isUpdate;
        public List<PResource> list = new List<PResource>();

        public static int getCode()
        {
            return 23041;
        }

        public void read(MemoryStream msdata)
        {
            isUpdate = proto_util.readBool(msdata);
            PResource.readLoop(msdata, list);
        }
    }
}
