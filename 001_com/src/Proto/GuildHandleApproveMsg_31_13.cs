/*
 * Decodes a ulong roleId, a bool result and a ushort code; unlike the replies that lead with code,
 * this layout puts code last.
 */
using System.IO;

namespace Proto {
    public class GuildHandleApproveMsg_31_13 : BaseProto {
        public ulong roleId;
        public bool result;
        public ushort code;

        public GuildHandleApproveMsg_31_13() {
        }

        public static int getCode() {
            return 7949;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.roleId = proto_util.readULong(msdata);
            this.result = proto_util.readBool(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    
    }
}
