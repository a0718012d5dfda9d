/*
 * Decodes a paged guild member list: the three one-byte header fields type, page and sum are read
 * first, then PGuildMember.readLoop fills the list created in the constructor.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class GuildBoxRoleMsg_31_53 : BaseProto {
        public byte type;
        public byte page;
        public byte sum;
        public List<PCustomDataType.PGuildMember> list;

        public GuildBoxRoleMsg_31_53() {
            this.list = new List<PCustomDataType.PGuildMember>();
        }

        public static int getCode() {
            // 7989 is 31 * 256 + 53, matching the 31_53 suffix.
            return 7989;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.type = proto_util.readUByte(msdata);
            this.page = proto_util.readUByte(msdata);
            this.sum = proto_util.readUByte(msdata);
            PCustomDataType.PGuildMember.readLoop(msdata, this.list);
        }
    
    }
}
