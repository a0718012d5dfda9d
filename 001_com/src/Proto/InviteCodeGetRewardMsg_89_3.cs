/*
 * Decodes the reward answer as a result code, then the target id. getCode gives 89 * 256 + 3 =
 * 22787.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The answer to taking a target's reward.
    /// </summary>
    public class InviteCodeGetRewardMsg_89_3 : BaseProto
    {
        public ushort code;
        public uint targetId;

        public static int getCode()
        {
            return 22787;
        }

        public void read(MemoryStream msdata)
        {
            // code is read before targetId, and swapping them would misalign both fields.
            code = proto_util.readUShort(msdata);
            targetId = proto_util.readUInt(msdata);
        }
    }
}
