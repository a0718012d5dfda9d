/*
 * Decodes a list of ulong values, filled by proto_util.readLoopULong into the list created in the
 * constructor; no other field is read.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class GuildMemberLeaveMsg_31_35 {
        public List<ulong> list;

        public GuildMemberLeaveMsg_31_35() {
            this.list = new List<ulong>();
        }

        public static int getCode() {
            return 7971;
        }

        public void read(System.IO.MemoryStream msdata) {
            proto_util.readLoopULong(msdata, this.list);
        }
    
    }
}
