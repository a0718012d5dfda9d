/*
 * Decodes a role's profile in thirteen reads done in declaration order: numeric identity fields,
 * the name, appearance and level bytes, guild id and name, icon, then chat styling values. The
 * order is the wire layout, so inserting or moving a read shifts every later field.
 */
using System.IO;

namespace Proto {
    public class GuildCallJoinMsg_31_21 : BaseProto {
        public uint code;
        public ulong roleId;
        public string name;
        public byte sex;
        public byte job;
        public ushort lvl;
        public byte vip;
        public uint guildId;
        public string guildName;
        public string customIcon;
        public byte chatBeautify;
        public ushort photoFrame;
        public ushort chatBubble;

        public GuildCallJoinMsg_31_21() {
            // The three string fields start as empty strings so they are not null before read
            // runs.
            this.name = string.Empty;
            this.guildName = string.Empty;
            this.customIcon = string.Empty;
        }

        public static int getCode() {
            // 7957 is 31 * 256 + 21.
            return 7957;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUInt(msdata);
            this.roleId = proto_util.readULong(msdata);
            this.name = proto_util.readString(msdata);
            this.sex = proto_util.readUByte(msdata);
            this.job = proto_util.readUByte(msdata);
            this.lvl = proto_util.readUShort(msdata);
            this.vip = proto_util.readUByte(msdata);
            this.guildId = proto_util.readUInt(msdata);
            this.guildName = proto_util.readString(msdata);
            this.customIcon = proto_util.readString(msdata);
            this.chatBeautify = proto_util.readUByte(msdata);
            this.photoFrame = proto_util.readUShort(msdata);
            this.chatBubble = proto_util.readUShort(msdata);
        }
    
    }
}
