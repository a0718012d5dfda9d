namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// The answer to entering a friend's code.
    /// </summary>
    public class InviteCodeAckFriendMsg_89_4 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 22788;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
