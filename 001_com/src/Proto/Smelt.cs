/*
 * Decodes server replies for equipment smelting, appraisal, marks, gems and luck from a
 * MemoryStream. Every class exposes a static getCode and a read that fills public fields in a
 * fixed order through proto_util. Lists are read through readLoop into lists that the constructor
 * allocates up front. The numbers equal 14 * 256 plus the suffix, so SmeltActiveEquipMsg_14_9
 * gives 3584 + 9 = 3593. Most replies open with a ushort code followed by the payload;
 * SmeltAppraiseInfoMsg_14_33, SmeltGetEquipInfoMsg_14_2, SmeltLuckExpChangeMsg_14_25 and
 * SmeltMarksMsg_14_13 read no code.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto
{
    [Hotfix]
    public class SmeltActiveEquipMsg_14_9 : BaseProto
    {
        public ushort code;

        public SmeltActiveEquipMsg_14_9()
        {
        }

        public static int getCode()
        {
            return 3593;
        }

        public void read(MemoryStream msdata)
        {
            // This single ushort is the whole body of the reply.
            this.code = proto_util.readUShort(msdata);
        }
    }

    [Hotfix]
    public class SmeltAppraiseInfoMsg_14_33 : BaseProto
    {
        public List<PCustomDataType.PEquipAppraiseList> list;

        public SmeltAppraiseInfoMsg_14_33()
        {
            // Allocated here so read never passes null to readLoop.
            this.list = new List<PCustomDataType.PEquipAppraiseList>();
        }

        public static int getCode()
        {
            return 3617;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PEquipAppraiseList.readLoop(msdata, this.list);
        }
    }

    [Hotfix]
    public class SmeltAppraiseMsg_14_20 : BaseProto
    {
        public ushort code;
        public uint equipId;
        public byte repos;
        public List<PCustomDataType.PEquipAppraiseArray> appraiseAttr;

        public SmeltAppraiseMsg_14_20()
        {
            this.appraiseAttr = new List<PCustomDataType.PEquipAppraiseArray>();
        }

        public static int getCode()
        {
            // 14 * 256 + 20 = 3584 + 20 = 3604.
            return 3604;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.equipId = proto_util.readUInt(msdata);
            // repos is a single byte read between the uint equipId and the list, so its width must
            // stay matched to the sender or the list is read from the wrong offset.
            this.repos = proto_util.readUByte(msdata);
            // The list of appraise arrays closes the message and is read after all fixed fields.
            PCustomDataType.PEquipAppraiseArray.readLoop(msdata, this.appraiseAttr);
        }
    }

    [Hotfix]
    public class SmeltAppraiseSaveMsg_14_34 : BaseProto
    {
        public ushort code;
        public uint id;

        public SmeltAppraiseSaveMsg_14_34()
        {
        }

        public static int getCode()
        {
            // 14 * 256 + 34 = 3618.
            return 3618;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltCallMarkMsg_14_14 : BaseProto
    {
        public ushort code;
        public uint id;
        public ushort markId;
        public ushort remainTime;
        public ushort price;

        public SmeltCallMarkMsg_14_14()
        {
        }

        public static int getCode()
        {
            return 3598;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.markId = proto_util.readUShort(msdata);
            this.remainTime = proto_util.readUShort(msdata);
            // remainTime and price are both ushort reads, so each arrives in the range 0 to 65535.
            this.price = proto_util.readUShort(msdata);
        }
    }

    [Hotfix]
    public class SmeltCallMarkTenMsg_14_30 : BaseProto
    {
        public ushort code;
        public uint id;
        public ushort markId;
        public ushort remainTime;
        public ushort price;
        public byte time;
        public uint markSoul;

        public SmeltCallMarkTenMsg_14_30()
        {
        }

        public static int getCode()
        {
            return 3614;
        }

        public void read(MemoryStream msdata)
        {
            // The first five reads match SmeltCallMarkMsg_14_14 field for field, in the same
            // order; time and markSoul follow them.
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.markId = proto_util.readUShort(msdata);
            this.remainTime = proto_util.readUShort(msdata);
            this.price = proto_util.readUShort(msdata);
            // time is one byte, so it holds 0 to 255.
            this.time = proto_util.readUByte(msdata);
            this.markSoul = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltChangeGroupMsg_14_32 : BaseProto
    {
        public ushort code;
        public byte repos;
        public uint id;
        public uint goodsId;

        public SmeltChangeGroupMsg_14_32()
        {
        }

        public static int getCode()
        {
            return 3616;
        }

        public void read(MemoryStream msdata)
        {
            // Here repos is read right after code and before id, unlike SmeltAppraiseMsg_14_20,
            // where it follows equipId.
            this.code = proto_util.readUShort(msdata);
            this.repos = proto_util.readUByte(msdata);
            this.id = proto_util.readUInt(msdata);
            this.goodsId = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltChangeJobMsg_14_36 : BaseProto
    {
        public ushort code;
        public byte repos;
        public uint id;
        public uint goodsId;

        public SmeltChangeJobMsg_14_36()
        {
        }

        public static int getCode()
        {
            return 3620;
        }

        public void read(MemoryStream msdata)
        {
            // The layout is the same as in SmeltChangeGroupMsg_14_32: code, repos, id, goodsId.
            this.code = proto_util.readUShort(msdata);
            this.repos = proto_util.readUByte(msdata);
            this.id = proto_util.readUInt(msdata);
            this.goodsId = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltColorMsg_14_7 : BaseProto
    {
        public ushort code;
        public uint id;

        public SmeltColorMsg_14_7()
        {
        }

        public static int getCode()
        {
            return 3591;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltCombineMsg_14_47 : BaseProto
    {
        public ushort code;
        public uint id;

        public SmeltCombineMsg_14_47()
        {
        }

        public static int getCode()
        {
            // 14 * 256 + 47 = 3631.
            return 3631;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltDestroyMsg_14_5 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PGoodsSimple> goods;

        public SmeltDestroyMsg_14_5()
        {
            this.goods = new List<PCustomDataType.PGoodsSimple>();
        }

        public static int getCode()
        {
            return 3589;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            // After the code, the rest of the message is the goods list.
            PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
        }
    }

    [Hotfix]
    public class SmeltDrawRingAttrMsg_14_45 : BaseProto
    {
        public ushort code;

        public SmeltDrawRingAttrMsg_14_45()
        {
        }

        public static int getCode()
        {
            return 3629;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }

    [Hotfix]
    public class SmeltGemCarveMsg_14_40 : BaseProto
    {
        public ushort code;
        public uint newid;

        public SmeltGemCarveMsg_14_40()
        {
        }

        public static int getCode()
        {
            return 3624;
        }

        public void read(MemoryStream msdata)
        {
            // newid is the only payload and is read as a uint right after the code.
            this.code = proto_util.readUShort(msdata);
            this.newid = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltGemUpgradeMsg_14_23 : BaseProto
    {
        public ushort code;
        public uint id;

        public SmeltGemUpgradeMsg_14_23()
        {
        }

        public static int getCode()
        {
            return 3607;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltGetEquipInfoMsg_14_2 : BaseProto
    {
        public List<PCustomDataType.PEquipPos> info;

        public SmeltGetEquipInfoMsg_14_2()
        {
            this.info = new List<PCustomDataType.PEquipPos>();
        }

        public static int getCode()
        {
            // 14 * 256 + 2 = 3586.
            return 3586;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PEquipPos.readLoop(msdata, this.info);
        }
    }

    [Hotfix]
    public class SmeltGetEquipRateMsg_14_2
    {
        public ushort code;
        public uint id;
        public byte rate;

        public SmeltGetEquipRateMsg_14_2()
        {
        }

        public static int getCode()
        {
            // 14 * 256 + 2 = 3586.
            return 3586;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            // rate is read as one byte, so it ranges from 0 to 255.
            this.rate = proto_util.readUByte(msdata);
        }
    }

    [Hotfix]
    public class SmeltInheritMsg_14_4 : BaseProto
    {
        public ushort code;

        public SmeltInheritMsg_14_4()
        {
        }

        public static int getCode()
        {
            return 3588;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }

    [Hotfix]
    public class SmeltInlayMarkMsg_14_16 : BaseProto
    {
        public ushort code;
        public uint id;

        public SmeltInlayMarkMsg_14_16()
        {
        }

        public static int getCode()
        {
            return 3600;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltInlayMsg_14_21 : BaseProto
    {
        public ushort code;
        public uint id;

        public SmeltInlayMsg_14_21()
        {
        }

        public static int getCode()
        {
            return 3605;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltLuckExpChangeMsg_14_25 : BaseProto
    {
        public byte luck;
        public uint luckExp;

        public SmeltLuckExpChangeMsg_14_25()
        {
        }

        public static int getCode()
        {
            return 3609;
        }

        public void read(MemoryStream msdata)
        {
            // There is no code field; luck is read first as a byte, then luckExp as a uint.
            this.luck = proto_util.readUByte(msdata);
            this.luckExp = proto_util.readUInt(msdata);
        }
    }

    [Hotfix]
    public class SmeltMarksMsg_14_13 : BaseProto
    {
        public ushort remainTime;
        public ushort price;
        public List<PCustomDataType.PEquipMark> marks;

        public SmeltMarksMsg_14_13()
        {
            this.marks = new List<PCustomDataType.PEquipMark>();
        }

        public static int getCode()
        {
            return 3597;
        }

        public void read(MemoryStream msdata)
        {
            // There is no leading code; remainTime and price precede the marks list.
            this.remainTime = proto_util.readUShort(msdata);
            this.price = proto_util.readUShort(msdata);
            // marks is filled last, through readLoop, into the list built in the constructor.
            PCustomDataType.PEquipMark.readLoop(msdata, this.marks);
        }
    }
}
