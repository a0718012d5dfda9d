/*
 * Decodes a fixed sequence of twelve fields describing a role: a result code, roleId, two strings,
 * several byte and ushort appearance values, and an npcId. read takes them strictly in declaration
 * order, so the sender's layout must match it field for field.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildRobberInvitationMsg_31_58 : BaseProto
    {
        public ushort code;

        public ulong roleId;

        public string name;

        public byte sex;

        public byte job;

        public ushort lvl;

        public byte vip;

        public uint npcId;

        public string customIcon;

        public byte chatBeautify;

        public ushort photoFrame;

        public ushort chatBubble;



        public GuildRobberInvitationMsg_31_58() : base()
        {
            // Strings start empty rather than null, so code that reads the fields before read is
            // called still gets usable values.
            name = string.Empty;
            customIcon = string.Empty;
        }

        public static int getCode()
        {
            return 7994;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            npcId = proto_util.readUInt(msdata);
            // The second string sits between npcId and chatBeautify; only its position identifies
            // it, so reordering reads would shift every later field.
            customIcon = proto_util.readString(msdata);
            chatBeautify = proto_util.readUByte(msdata);
            photoFrame = proto_util.readUShort(msdata);
            chatBubble = proto_util.readUShort(msdata);
        }
    }
}
