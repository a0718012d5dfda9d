/*
 * Decodes a kill notice as two id and name pairs, killer first and then the killed role. Each pair
 * is a ulong id followed by its string.
 */
using System.IO;

namespace Proto {
    public class MapKillNoticeMsg_4_39 : BaseProto {
        public ulong killerId;
        public string killerName;
        public ulong bekilledId;
        public string bekilledName;

        public MapKillNoticeMsg_4_39() {
            // Both names start empty rather than null until read runs.
            killerName = string.Empty;
            bekilledName = string.Empty;


        }


        public static int getCode() { return 1063; }
        public void read(MemoryStream msdata) {
            killerId = proto_util.readULong(msdata);
            killerName = proto_util.readString(msdata);
            bekilledId = proto_util.readULong(msdata);
            bekilledName = proto_util.readString(msdata);
        }
    }
}
