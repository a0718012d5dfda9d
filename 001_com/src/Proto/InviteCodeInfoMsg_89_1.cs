namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The invitation code: this role's code, the friend who entered it (0 none) and the reward.
    /// </summary>
    public class InviteCodeInfoMsg_89_1 : BaseProto
    {
        public string myCode = string.Empty;
        public ulong friendId;
        public string friendName = string.Empty;
        public List<PGoodsSimple> reward = new List<PGoodsSimple>();

        public static int getCode()
        {
            return 22785;
        }

        public void read(MemoryStream msdata)
        {
            myCode = proto_util.readString(msdata);
            friendId = proto_util.readULong(msdata);
            friendName = proto_util.readString(msdata);
            PGoodsSimple.readLoop(msdata, reward);
        }
    }
}
