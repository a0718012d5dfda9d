/*
 * Reads a hire reply: read takes a single ushort code from the stream. getCode returns 23043,
 * which is 90 * 256 + 3.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The answer to hiring a worker.
    /// </summary>
    public class ResourceDomainHireWorkerMsg_90_3 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 23043;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
