/*
 * Decodes only a list of guild member records, which PGuildMember.readLoop fills into the list the
 * constructor creates; no header field comes before them.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class GuildMemberJoinMsg_31_34 {
        public List<PCustomDataType.PGuildMember> list;

        public GuildMemberJoinMsg_31_34() {
            this.list = new List<PCustomDataType.PGuildMember>();
        }

        public static int getCode() {
            return 7970;
        }

        public void read(System.IO.MemoryStream msdata) {
            PCustomDataType.PGuildMember.readLoop(msdata, this.list);
        }
    
    }
}
