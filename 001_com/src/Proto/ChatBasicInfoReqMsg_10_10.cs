/*
 * Decodes another role's basic info and shares module 10 sub 10 with Module_10.write_10_10, which
 * sends only a role id. getCode gives 10 * 256 + 10 = 2570. read takes the fields strictly in
 * declaration order.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;
    using PCustomDataType;

    /// <summary>
    /// Another role's basic info (chat, friends): the fields the views use, in the order of PStranger.
    /// </summary>
    public class ChatBasicInfoReqMsg_10_10 : BaseProto
    {
        public ulong roleId;
        public string roleName = string.Empty;
        public byte roleJob;
        public ushort roleLvl;
        public byte roleVip;
        public ulong fightPoint;
        public bool isOnline;
        public string customIcon = string.Empty;
        public ushort photoFrame;
        public byte isMuse;

        public static int getCode()
        {
            return 2570;
        }

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            roleName = proto_util.readString(msdata);
            roleJob = proto_util.readUByte(msdata);
            roleLvl = proto_util.readUShort(msdata);
            roleVip = proto_util.readUByte(msdata);
            fightPoint = proto_util.readULong(msdata);
            // isOnline goes through readBool, while isMuse stays a raw byte, so callers compare
            // isMuse against numbers rather than true or false.
            isOnline = proto_util.readBool(msdata);
            customIcon = proto_util.readString(msdata);
            photoFrame = proto_util.readUShort(msdata);
            isMuse = proto_util.readUByte(msdata);
        }
    }
}
