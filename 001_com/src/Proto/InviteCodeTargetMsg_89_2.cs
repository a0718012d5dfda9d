/*
 * Decodes a list of invitation code targets by handing the whole payload to
 * PInviteCodeTarget.readLoop. getCode gives 89 * 256 + 2 = 22786.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The invitation code targets.
    /// </summary>
    public class InviteCodeTargetMsg_89_2 : BaseProto
    {
        /// <summary>
        /// list is created at declaration, so read can fill it directly.
        /// </summary>
        public List<PInviteCodeTarget> list = new List<PInviteCodeTarget>();

        public static int getCode()
        {
            return 22786;
        }

        public void read(MemoryStream msdata)
        {
            PInviteCodeTarget.readLoop(msdata, list);
        }
    }
}
