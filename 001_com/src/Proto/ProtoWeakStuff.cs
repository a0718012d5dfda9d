/*
 * Decodes incoming binary payloads for three feature groups: marriage-seeking lists, dancer
 * advancement and spellbook advancement. Each class pairs a static getCode, which returns its
 * numeric message id, with a read method that pulls fields off a MemoryStream in field order
 * through proto_util helpers. The fields are public and filled in place: a caller constructs the
 * object, calls read on a stream positioned at the payload start, then reads the fields. Classes
 * that carry lists create them in the constructor and pass them to the element type's readLoop.
 * The dancer and spellbook classes share layouts message for message, with the differences noted
 * below.
 */
namespace Proto
{
    public class MarriageSeekingInfoMsg_123_1 : BaseProto
    {
        public byte isIssue;
        public System.Collections.Generic.List<PCustomDataType.PMarriageSeekingInfo> list;

        public MarriageSeekingInfoMsg_123_1()
        {
            // The list is created here, not in read, so readLoop always gets a non-null target.
            // read never clears it, so what happens when one instance is read twice depends on
            // readLoop.
            list = new System.Collections.Generic.List<PCustomDataType.PMarriageSeekingInfo>();
        }

        /// <summary>
        /// 31489 equals 123 × 256 + 1, the two numbers in the class name suffix. Every getCode in
        /// this file follows the same rule; for example, DancerChangeNameMsg_124_13 returns 124 ×
        /// 256 + 13 = 31757.
        /// </summary>
        public static int getCode()
        {
            return 31489;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // The flag byte comes before the list entries. Reading in another order would shift
            // every later value by the width of the misplaced field.
            isIssue = proto_util.readUByte(msdata);
            // list is handed to readLoop, which reads from the current stream position. Any count
            // or length framing for the entries is handled there, not in this method.
            PCustomDataType.PMarriageSeekingInfo.readLoop(msdata, list);
        }
    }
}

namespace Proto
{
    public class MarriageSeekingIssueMsg_123_2 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 31490;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

namespace Proto
{
    public class MarriageSeekingMyFollowMsg_123_8 : BaseProto
    {
        /// <summary>
        /// page and pageSum are single unsigned bytes, so each is limited to 0–255.
        /// </summary>
        public byte page;
        public byte pageSum;
        public System.Collections.Generic.List<PCustomDataType.PMarriageSeekingInfo> list;

        public MarriageSeekingMyFollowMsg_123_8()
        {
            list = new System.Collections.Generic.List<PCustomDataType.PMarriageSeekingInfo>();
        }

        public static int getCode()
        {
            return 31496;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // The two page bytes come before the list. MarriageSeekingMyHeartbeatMsg_123_5 has the
            // same prefix but a different list element type.
            page = proto_util.readUByte(msdata);
            pageSum = proto_util.readUByte(msdata);
            PCustomDataType.PMarriageSeekingInfo.readLoop(msdata, list);
        }
    }
}

namespace Proto
{
    public class MarriageSeekingMyHeartbeatMsg_123_5 : BaseProto
    {
        public byte page;
        public byte pageSum;
        public System.Collections.Generic.List<PCustomDataType.PMarriageSeekingHeartbeat> list;

        public MarriageSeekingMyHeartbeatMsg_123_5()
        {
            list = new System.Collections.Generic.List<PCustomDataType.PMarriageSeekingHeartbeat>();
        }

        public static int getCode()
        {
            return 31493;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            pageSum = proto_util.readUByte(msdata);
            // Entries are parsed with PMarriageSeekingHeartbeat.readLoop, not
            // PMarriageSeekingInfo, so the two paged messages cannot share a list type.
            PCustomDataType.PMarriageSeekingHeartbeat.readLoop(msdata, list);
        }
    }
}

namespace Proto
{
    public class DancerActiveMsg_124_2 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 31746;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // The whole payload is this single unsigned 16-bit value.
            code = proto_util.readUShort(msdata);
        }
    }
}

namespace Proto
{
    public class DancerActiveTimeMsg_124_12 : BaseProto
    {
        public uint time;

        public static int getCode()
        {
            return 31756;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // The payload is a single unsigned 32-bit value, with no leading code field.
            time = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class DancerAdvanceInfoMsg_124_1 : BaseProto
    {
        public byte lvl;
        public byte star;
        public uint talent;
        public uint grow;
        public uint bless;
        public uint blessCount;
        public uint blessExpire;
        public uint talentSkill;
        /// <summary>
        /// Both lists are created in the constructor so read can pass them straight to readLoop.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PKeyValue> normalSkills;
        public System.Collections.Generic.List<PCustomDataType.PKeyString> nameList;

        public DancerAdvanceInfoMsg_124_1()
        {
            normalSkills = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
            nameList = new System.Collections.Generic.List<PCustomDataType.PKeyString>();
        }

        public static int getCode()
        {
            return 31745;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // Wire order is two bytes, six unsigned 32-bit values, normalSkills, then nameList.
            // SpellbookAdvanceInfoMsg_125_1 reads the same sequence but stops after normalSkills.
            lvl = proto_util.readUByte(msdata);
            star = proto_util.readUByte(msdata);
            talent = proto_util.readUInt(msdata);
            grow = proto_util.readUInt(msdata);
            bless = proto_util.readUInt(msdata);
            blessCount = proto_util.readUInt(msdata);
            blessExpire = proto_util.readUInt(msdata);
            talentSkill = proto_util.readUInt(msdata);
            // normalSkills must be read before nameList, because each readLoop starts where the
            // previous read left the stream.
            PCustomDataType.PKeyValue.readLoop(msdata, normalSkills);
            PCustomDataType.PKeyString.readLoop(msdata, nameList);
        }
    }
}

namespace Proto
{
    public class DancerAdvanceMsg_124_3 : BaseProto
    {
        public ushort code;
        public byte isDouble;

        public static int getCode()
        {
            return 31747;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // isDouble is read after code; the two fields are decoded as a single byte following a
            // 16-bit value.
            isDouble = proto_util.readUByte(msdata);
        }
    }
}

namespace Proto
{
    public class DancerBlessExpireMsg_124_6 : BaseProto
    {
        public uint bless;
        public uint expire;
        public uint count;

        public static int getCode()
        {
            return 31750;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // The three values are read in this order: bless, expire, count. The field declaration
            // order matches, and SpellbookBlessExpireMsg_125_6 uses the same layout.
            bless = proto_util.readUInt(msdata);
            expire = proto_util.readUInt(msdata);
            count = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class DancerChangeNameMsg_124_13 : BaseProto
    {
        public ushort code;
        public ulong id;
        public byte lvl;
        public string name;

        public DancerChangeNameMsg_124_13()
        {
            // name starts as an empty string so it is non-null even if read is never called.
            name = string.Empty;
        }

        public static int getCode()
        {
            return 31757;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // Wire order is a 16-bit code, a 64-bit id, one byte for lvl, then a string. The
            // string is last, so its length handling inside readString affects no other field
            // here.
            code = proto_util.readUShort(msdata);
            id = proto_util.readULong(msdata);
            lvl = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
        }
    }
}

namespace Proto
{
    public class DancerGetAdvanceRewardMsg_124_7 : BaseProto
    {
        public ushort code;
        public byte lvl;

        public static int getCode()
        {
            return 31751;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // lvl is one unsigned byte here, unlike SpellbookActiveMsg_125_2, where lvl is 32 bits
            // wide.
            lvl = proto_util.readUByte(msdata);
        }
    }
}

namespace Proto
{
    public class DancerGetDancerMsg_124_10 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 31754;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

namespace Proto
{
    public class DancerGrowUpMsg_124_5 : BaseProto
    {
        public ushort code;
        public uint grow;

        public static int getCode()
        {
            return 31749;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // grow is read as 32 bits after the 16-bit code, the same layout as
            // SpellbookGrowUpMsg_125_5.
            grow = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class DancerPutoffEquipMsg_124_9 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 31753;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

namespace Proto
{
    public class DancerPutonEquipMsg_124_8 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 31752;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

namespace Proto
{
    public class DancerSkillUpMsg_124_11 : BaseProto
    {
        public ushort code;
        public byte pos;
        public uint newSkill;

        public static int getCode()
        {
            return 31755;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // pos is a single byte between code and newSkill. The layout is identical to
            // SpellbookSkillUpMsg_125_11.
            pos = proto_util.readUByte(msdata);
            newSkill = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class DancerTalentUpMsg_124_4 : BaseProto
    {
        public ushort code;
        public uint talent;

        public static int getCode()
        {
            return 31748;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // talent follows code with the same widths as SpellbookTalentUpMsg_125_4.
            talent = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookActiveMsg_125_2 : BaseProto
    {
        public ushort code;
        public uint lvl;

        public static int getCode()
        {
            return 32002;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // Unlike DancerActiveMsg_124_2, which carries only code, this payload has a 32-bit lvl
            // after the code.
            lvl = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookActiveTimeMsg_125_12 : BaseProto
    {
        public uint time;

        public static int getCode()
        {
            return 32012;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // The payload is one unsigned 32-bit value, matching DancerActiveTimeMsg_124_12.
            time = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookAdvanceInfoMsg_125_1 : BaseProto
    {
        public byte lvl;
        public byte star;
        public uint talent;
        public uint grow;
        public uint bless;
        public uint blessCount;
        public uint blessExpire;
        public uint talentSkill;
        /// <summary>
        /// This class has only normalSkills; there is no nameList counterpart to the dancer advance
        /// info message.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PKeyValue> normalSkills;

        public SpellbookAdvanceInfoMsg_125_1()
        {
            normalSkills = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
        }

        public static int getCode()
        {
            return 32001;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            lvl = proto_util.readUByte(msdata);
            star = proto_util.readUByte(msdata);
            talent = proto_util.readUInt(msdata);
            grow = proto_util.readUInt(msdata);
            bless = proto_util.readUInt(msdata);
            blessCount = proto_util.readUInt(msdata);
            blessExpire = proto_util.readUInt(msdata);
            talentSkill = proto_util.readUInt(msdata);
            // Reading ends after normalSkills, so this payload is shorter than the dancer version
            // by the whole nameList section.
            PCustomDataType.PKeyValue.readLoop(msdata, normalSkills);
        }
    }
}

namespace Proto
{
    public class SpellbookAdvanceMsg_125_3 : BaseProto
    {
        public ushort code;
        public byte isDouble;

        public static int getCode()
        {
            return 32003;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // isDouble follows code exactly as in DancerAdvanceMsg_124_3.
            isDouble = proto_util.readUByte(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookBlessExpireMsg_125_6 : BaseProto
    {
        public uint bless;
        public uint expire;
        public uint count;

        public static int getCode()
        {
            return 32006;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            bless = proto_util.readUInt(msdata);
            expire = proto_util.readUInt(msdata);
            count = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookGetAdvanceRewardMsg_125_7 : BaseProto
    {
        public ushort code;
        public byte lvl;

        public static int getCode()
        {
            return 32007;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // lvl is a single byte here even though SpellbookActiveMsg_125_2 reads lvl as 32 bits.
            // Each message's own read decides the width.
            lvl = proto_util.readUByte(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookGetSpellbookMsg_125_10 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 32010;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            // The payload is one 16-bit code, the same as the equip and get-dancer replies.
            code = proto_util.readUShort(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookGrowUpMsg_125_5 : BaseProto
    {
        public ushort code;
        public uint grow;

        public static int getCode()
        {
            return 32005;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            grow = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookPutoffEquipMsg_125_9 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 32009;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookPutonEquipMsg_125_8 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 32008;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookSkillUpMsg_125_11 : BaseProto
    {
        public ushort code;
        public byte pos;
        public uint newSkill;

        public static int getCode()
        {
            return 32011;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // pos is one byte, so it ranges over 0–255, and newSkill is read right after it as 32
            // bits.
            pos = proto_util.readUByte(msdata);
            newSkill = proto_util.readUInt(msdata);
        }
    }
}

namespace Proto
{
    public class SpellbookTalentUpMsg_125_4 : BaseProto
    {
        public ushort code;
        public uint talent;

        public static int getCode()
        {
            return 32004;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // talent is read as unsigned 32 bits after the 16-bit code. A payload shorter than six
            // bytes would leave this read without enough data.
            talent = proto_util.readUInt(msdata);
        }
    }
}
