/*
 * Decodes a member list reply: ushort code, uint guildId, then the bytes sum and page, followed by
 * the PGuildMember records. Here sum is read before page, the reverse of the header order in
 * GuildBoxRoleMsg_31_53.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class GuildMemberListMsg_31_7 : BaseProto {
        public ushort code;
        public uint guildId;
        public byte sum;
        public byte page;
        public List<PCustomDataType.PGuildMember> list;

        public GuildMemberListMsg_31_7() {
            this.list = new List<PCustomDataType.PGuildMember>();
        }

        public static int getCode() {
            // 7943 is 31 * 256 + 7.
            return 7943;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
            this.guildId = proto_util.readUInt(msdata);
            this.sum = proto_util.readUByte(msdata);
            this.page = proto_util.readUByte(msdata);
            PCustomDataType.PGuildMember.readLoop(msdata, this.list);
        }
    
    }
}
