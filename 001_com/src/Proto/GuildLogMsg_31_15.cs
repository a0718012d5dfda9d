/*
 * Decodes one page of guild log entries: a byte page and a ushort sum, then PGuildLog.readLoop
 * fills the list created in the constructor.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class GuildLogMsg_31_15 : BaseProto {
        public byte page;
        public ushort sum;
        public List<PCustomDataType.PGuildLog> list;

        public GuildLogMsg_31_15() {
            this.list = new List<PCustomDataType.PGuildLog>();
        }

        public static int getCode() {
            // 7951 is 31 * 256 + 15.
            return 7951;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.page = proto_util.readUByte(msdata);
            this.sum = proto_util.readUShort(msdata);
            PCustomDataType.PGuildLog.readLoop(msdata, this.list);
        }
    
    }
}
