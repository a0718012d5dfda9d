/*
 * Decodes a detailed status: two bytes, lvl and star, then six uint values from talent to
 * talentSkill, and finally a counted list of uint values into normalSkills. Without a read bridge,
 * the nine reads run in declaration order. The constructor builds normalSkills before its own
 * hotfix runs.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TrumpAdvanceInfoMsg_38_49 : BaseProto
    {
        public byte lvl;
        public byte star;
        public uint talent;
        public uint grow;
        public uint bless;
        public uint blessCount;
        public uint blessExpire;
        public uint talentSkill;
        public List<uint> normalSkills;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpAdvanceInfoMsg_38_49()
        {
            this.normalSkills = new List<uint>();
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9777 is 38 * 256 + 49.
            return 9777;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.lvl = proto_util.readUByte(msdata);
                this.star = proto_util.readUByte(msdata);
                // The six uint reads share one type, so their order alone ties each value to its
                // field; moving one line shifts every value after it.
                this.talent = proto_util.readUInt(msdata);
                this.grow = proto_util.readUInt(msdata);
                this.bless = proto_util.readUInt(msdata);
                this.blessCount = proto_util.readUInt(msdata);
                this.blessExpire = proto_util.readUInt(msdata);
                this.talentSkill = proto_util.readUInt(msdata);
                // normalSkills is the only counted list and comes last in the stream.
                proto_util.readLoopUInt(msdata, this.normalSkills);
            }
        }
    }
}
