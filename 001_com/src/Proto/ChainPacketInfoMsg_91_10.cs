/*
 * Decodes a red packet notice: the giver's role id, name and job, then the words, in that order.
 * getCode gives 91 * 256 + 10 = 23306.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The red packet given: the giver and the words.
    /// </summary>
    public class ChainPacketInfoMsg_91_10 : BaseProto
    {
        public ulong roleId;
        /// <summary>
        /// The strings start empty rather than null until read runs.
        /// </summary>
        public string name = string.Empty;
        public byte job;
        public string words = string.Empty;

        public static int getCode()
        {
            return 23306;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            words = proto_util.readString(msdata);
        }
    }
}
