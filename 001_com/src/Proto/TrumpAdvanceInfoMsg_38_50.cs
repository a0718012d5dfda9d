/*
 * Decodes lvl as a byte and then seven uint values, talent through normalSkills, in that order
 * when no read bridge is set. Unlike TrumpAdvanceInfoMsg_38_49, it has no star byte, and
 * normalSkills is a single uint read by readUInt rather than a counted list.
 */
using System.IO;

namespace Proto
{
    public class TrumpAdvanceInfoMsg_38_50
    {
        public byte lvl;
        public uint talent;
        public uint grow;
        public uint bless;
        public uint blessCount;
        public uint blessExpire;
        public uint talentSkill;
        public uint normalSkills;
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;
        public TrumpAdvanceInfoMsg_38_50()
        {
            var a = _c__Hotfix0_ctor;
            if (a != null) { a.__Gen_Delegate_Imp16(this); }
        }

        public static int getCode()
        {
            var _last_ = __Hotfix0_getCode;
            if (_last_ != null)
                return _last_.__Gen_Delegate_Imp18();
            // 9778 is 38 * 256 + 50.
            return 9778;
        }

        public void read(MemoryStream msdata)
        {
            var a = __Hotfix0_read;
            if ((a != null))
                a.__Gen_Delegate_Imp29(this, msdata);
            else
            {
                this.lvl = proto_util.readUByte(msdata);
                // All seven remaining reads are uint, so their order alone ties each value to its
                // field.
                this.talent = proto_util.readUInt(msdata);
                this.grow = proto_util.readUInt(msdata);
                this.bless = proto_util.readUInt(msdata);
                this.blessCount = proto_util.readUInt(msdata);
                this.blessExpire = proto_util.readUInt(msdata);
                this.talentSkill = proto_util.readUInt(msdata);
                this.normalSkills = proto_util.readUInt(msdata);
            }
        }
    }
}
