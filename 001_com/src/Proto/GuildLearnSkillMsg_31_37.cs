/*
 * Decodes a ushort code, then two uint values, skillId and nextId; the two uints share a type, so
 * swapping their reads would silently exchange them.
 */
using System.IO;

namespace Proto {
    public class GuildLearnSkillMsg_31_37 : BaseProto {
        public ushort code;
        public uint skillId;
        public uint nextId;

        public GuildLearnSkillMsg_31_37() {
        }

        public static int getCode() {
            return 7973;
        }

        public void read(System.IO.MemoryStream msdata) {
            this.code = proto_util.readUShort(msdata);
            this.skillId = proto_util.readUInt(msdata);
            this.nextId = proto_util.readUInt(msdata);
        }
    
    }
}
