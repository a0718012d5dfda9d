/*
 * Reads the worker counts: read takes workN and then totalN, one byte each, so each stays within 0
 * to 255. getCode returns 23042, which is 90 * 256 + 2.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The workers: at work and in all.
    /// </summary>
    public class ResourceDomainWorkerInfoMsg_90_2 : BaseProto
    {
        public byte workN;
        public byte totalN;

        public static int getCode()
        {
            return 23042;
        }

        public void read(MemoryStream msdata)
        {
            workN = proto_util.readUByte(msdata);
            totalN = proto_util.readUByte(msdata);
        }
    }
}
