/*
 * Holds the client-side decoders for one group of server messages about trumps, their equipment,
 * marks, lineups and pets. Each class pairs a static getCode, which returns the numeric message id
 * it answers to, with a read method that pulls its public fields from a MemoryStream in one fixed
 * order through proto_util. Classes that hold lists or nested objects create them in the
 * constructor, so read fills an object that already exists. Two readers first call
 * proto_util.IsChecksumValid and return early when it fails, leaving their fields untouched.
 * Several classes return the same code; for example, 9734 is returned by three of them.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
using UnityEngine;


namespace Proto
{
    // 阵容信息通知
    public class TrumpBattleListMsg_38_13
    {
        /// <summary>
        /// mapId and nowGroup are read before the list, so they must arrive in that order ahead of
        /// the set entries.
        /// </summary>
        public uint mapId;
        public byte nowGroup;
        /// <summary>
        /// Created in the constructor and filled by PTrumpSetInfo.readLoop; when the checksum check
        /// fails it stays as the constructor left it.
        /// </summary>
        public List<PCustomDataType.PTrumpSetInfo> list;

        public TrumpBattleListMsg_38_13()
        {
            list = new List<PCustomDataType.PTrumpSetInfo>();
        }

        /// <summary>
        /// Returns 9741, which equals 38 × 256 + 13 and so lines up with the _38_13 suffix; the
        /// same arithmetic holds for every class here, e.g. _38_53 gives 9728 + 53 = 9781.
        /// </summary>
        public static int getCode()
        {
            return 9741;
        }

        /// <summary>
        /// The checksum check runs before any field is read; on failure the method returns at once,
        /// so mapId and nowGroup stay 0 and the list is not filled.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            if (!proto_util.IsChecksumValid(msdata))
            {
                return;
            }
            this.mapId = proto_util.readUInt(msdata);
            this.nowGroup = proto_util.readUByte(msdata);
            PCustomDataType.PTrumpSetInfo.readLoop(msdata, this.list);
        }
    }
    // 更新战灵羁绊消息
    public class TrumpBlessExpireMsg_38_53 : BaseProto
    {
        public uint bless;
        public uint expire;
        public uint count;

        public TrumpBlessExpireMsg_38_53()
        {
        }

        public static int getCode()
        {
            return 9781;
        }

        /// <summary>
        /// Reads three uints in the order bless, expire, count, with no checksum check, unlike the
        /// lineup notification above.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.bless = proto_util.readUInt(msdata);
            this.expire = proto_util.readUInt(msdata);
            this.count = proto_util.readUInt(msdata);
        }
    }
    // 突破战灵灵魂品质
    public class TrumpBreakThroughMsg_38_4
    {
        /// <summary>
        /// The ushort status code comes first, as in most of the reply classes here.
        /// </summary>
        public ushort code;
        public uint id;
        public byte quality;   // 灵魂品质

        public static int getCode()
        {
            return 9732;
        }

        /// <summary>
        /// Reads code, id, quality; TrumpImproveQualityMsg_38_4 has the same layout and returns the
        /// same code 9732.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.quality = proto_util.readUByte(msdata);
        }
    }
    // 战灵穿戴装备突破
    public class TrumpBreakThroughMsg_38_6
    {
        public ushort code;
        public uint id;
        public ushort level;   // 等级
        public byte quality;   // 品质

        public static int getCode()
        {
            return 9734;
        }

        /// <summary>
        /// level is a ushort and quality a byte, so the reader switches from readUShort to
        /// readUByte in exactly this order; swapping them would misread both.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.level = proto_util.readUShort(msdata);
            this.quality = proto_util.readUByte(msdata);
        }
    }
    // 战灵缺时通行证
    public class TrumpBuyPointMsg_38_12
    {
        public ushort code;

        public static int getCode()
        {
            return 9740;
        }

        public void read(MemoryStream msdata)
        {
            // The whole body is one ushort status code.
            this.code = proto_util.readUShort(msdata);
        }
    }
    // 战灵召唤印记
    public class TrumpCallMarkMsg_38_28
    {
        public ushort code;
        public uint id;
        public ushort markId;

        public static int getCode()
        {
            return 9756;
        }

        /// <summary>
        /// markId is read as a ushort after the uint id, matching the declared field types.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.markId = proto_util.readUShort(msdata);
        }
    }
    // 战灵召唤十连印记
    public class TrumpCallMarkTenMsg_38_33
    {
        public ushort code;
        public uint id;
        public ushort markId; // 激活的固定属性
        public ushort time;    // 损耗时间
        public ushort markSoul;// 魂力消耗

        public static int getCode()
        {
            return 9761;
        }

        /// <summary>
        /// Five reads in a fixed order; inserting or moving one shifts every later value, so
        /// markSoul depends on time having been read first.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.markId = proto_util.readUShort(msdata);
            this.time = proto_util.readUShort(msdata);
            this.markSoul = proto_util.readUShort(msdata);
        }
    }
    // 阵容调整请求
    public class TrumpChangeArrayMsg_38_20
    {

        public static int getCode()
        {
            return 9748;
        }

        /// <summary>
        /// Consumes nothing from the stream, so this message carries no body and is identified by
        /// its code alone.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }
    }
    // 战灵改名
    public class TrumpChangeNameMsg_38_25
    {
        public ushort code;
        public uint id;
        public string name;

        /// <summary>
        /// name starts as string.Empty, so callers never see null before read has run.
        /// </summary>
        public TrumpChangeNameMsg_38_25()
        {
            this.name = string.Empty;
        }

        public static int getCode()
        {
            return 9753;
        }

        /// <summary>
        /// The string is read last, after the ushort code and uint id.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.name = proto_util.readString(msdata);
        }
    }
    // 检查是否是敏感词
    public class TrumpCheckChnameMsg_38_26
    {
        public ushort code;

        public static int getCode()
        {
            return 9754;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
    // 战灵穿戴装备+
    public class TrumpEmbedItemMsg_38_6
    {
        public ushort code;
        public uint id;
        public byte pos;
        public uint itemId;

        public static int getCode()
        {
            return 9734;
        }

        /// <summary>
        /// pos is read as a single byte between the uint id and the uint itemId.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.pos = proto_util.readUByte(msdata);
            this.itemId = proto_util.readUInt(msdata);
        }
    }
    // 一键强化战灵装备
    public class TrumpEquipUpgradeMsg_38_38
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 9766;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }
    // 进化战灵
    public class TrumpEvolveAddRateMsg_38_4 : BaseProto
    {
        /// <summary>
        /// Created in the constructor and filled by PKeyValue.readLoop; the message body has no
        /// other fields.
        /// </summary>
        public List<PCustomDataType.PKeyValue> list;

        public TrumpEvolveAddRateMsg_38_4()
        {
            list = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode()
        {
            return 9732;
        }

        /// <summary>
        /// No code or id precedes the list, so the stream starts directly with the key-value
        /// entries.
        /// </summary>
        public void read(MemoryStream msdata)
        {
           PCustomDataType.PKeyValue.readLoop(msdata, this.list);
        }
    }
    // 进化战灵
    public class TrumpEvolveMsg_38_3 : BaseProto
    {
        public ushort code;
        public uint trumpId;
        public byte star;
        public uint addRate; //进化加成属性

       public static int getCode()
        {
            return 9731;
        }

        /// <summary>
        /// addRate follows the byte star and is read as a uint.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.trumpId = proto_util.readUInt(msdata);
            this.star = proto_util.readUByte(msdata);
            this.addRate = proto_util.readUInt(msdata);
        }
    }
    // 分解战灵
    public class TrumpGenerateMsg_38_2 : BaseProto
    {
        public ushort code;
        /// <summary>
        /// trumpId is a ushort here, while the other classes read their ids as uint, so it is
        /// decoded with readUShort.
        /// </summary>
        public ushort trumpId;

        public static int getCode()
        {
            return 9730;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.trumpId = proto_util.readUShort(msdata);
        }
    }
    // 领取战灵成长激活奖励响应
    public class TrumpGetAdvanceRewardMsg_38_54 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 9782;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
    // 获得战灵
    public class TrumpGetShowMsg_38_22 : BaseProto
    {
        public ushort code;
        /// <summary>
        /// Created in the constructor because read calls trumpInfo.read on this instance rather
        /// than assigning a new object.
        /// </summary>
        public PCustomDataType.PTrump trumpInfo;

        public TrumpGetShowMsg_38_22()
        {
            this.trumpInfo = new PCustomDataType.PTrump();
        }

        public static int getCode()
        {
            return 9750;
        }

        /// <summary>
        /// The nested PTrump is decoded right after code, from the same stream position.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.trumpInfo.read(msdata);
        }
    }
    // 战灵成长添加
    public class TrumpGrowUpMsg_38_52 : BaseProto
    {
        public ushort code;
        public uint grow;

        public static int getCode()
        {
            return 9780;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.grow = proto_util.readUInt(msdata);
        }
    }
    // 提升灵魂品质
    public class TrumpImproveQualityMsg_38_4
    {
        public ushort code;
        public uint id;
        public byte quality;   // 灵魂品质

        public static int getCode()
        {
            return 9732;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.quality = proto_util.readUByte(msdata);
        }
    }
    // 战灵拥有信息通知
    public class TrumpInfoMsg_38_1 : BaseProto
    {
        /// <summary>
        /// Read first as a bool, ahead of the trump list.
        /// </summary>
        public bool isUpdate;
        public List<PCustomDataType.PTrump> list;

        public TrumpInfoMsg_38_1()
        {
            list = new List<PCustomDataType.PTrump>();
        }

        public static int getCode()
        {
            return 9729;
        }

        public void read(MemoryStream msdata)
        {
            this.isUpdate = proto_util.readBool(msdata);
            // Fills the list created in the constructor, so the constructor must have run before
            // read.
            PCustomDataType.PTrump.readLoop(msdata, this.list);
        }
    }
    // 战灵镶嵌装备
    public class TrumpInlayEquipMsg_38_35
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 9763;
        }

        /// <summary>
        /// Reads the ushort code and then the uint id, nothing more.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }
    // 镶嵌战灵印记
    public class TrumpInlayMarkMsg_38_30
    {
        public ushort code;
        public uint id;

        public static int getCode()
        {
            return 9758;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }
    // 战灵装备升级
    public class TrumpLevelUpMsg_38_6
    {
        /// <summary>
        /// Same layout as TrumpBreakThroughMsg_38_6 without the trailing quality byte, and it
        /// returns the same code 9734.
        /// </summary>
        public ushort code;
        public uint id;
        public ushort level;   // 等级

        public static int getCode()
        {
            return 9734;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.level = proto_util.readUShort(msdata);
        }
    }
    // 战灵印记面板信息
    public class TrumpMarksInfoMsg_38_27
    {
        /// <summary>
        /// Two ushorts, remainTime then price, with no status code before them.
        /// </summary>
        public ushort remainTime;
        public ushort price;

        public static int getCode()
        {
            return 9755;
        }

        public void read(MemoryStream msdata)
        {
            this.remainTime = proto_util.readUShort(msdata);
            this.price = proto_util.readUShort(msdata);
        }
    }
    // 一键镶嵌战灵装备
    public class TrumpOneKeyInlayMsg_38_37
    {
        public ushort code;
        public uint id;
        /// <summary>
        /// opt is a single byte read last, after code and id.
        /// </summary>
        public byte opt;

        public static int getCode()
        {
            return 9765;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.opt = proto_util.readUByte(msdata);
        }
    }
    // 战灵宠物跟随请求
    public class TrumpPetFollowMsg_38_17
    {
        public ushort code;

        public static int getCode()
        {
            return 9745;
        }

        /// <summary>
        /// The body is only the ushort status code.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
    // 宠物血量改变通知
    public class TrumpPetHpChangeMsg_38_18 : BaseProto
    {
        /// <summary>
        /// rid is read as a ulong, wider than the uint ids used elsewhere in these messages.
        /// </summary>
        public ulong rid;
        public List<PCustomDataType.PPetHp> petList;

        public TrumpPetHpChangeMsg_38_18()
        {
            this.petList = new List<PCustomDataType.PPetHp>();
        }

        public static int getCode()
        {
            return 9746;
        }

        /// <summary>
        /// Same early return as the lineup notification: when the checksum check fails, rid stays 0
        /// and petList is not filled.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            if (!proto_util.IsChecksumValid(msdata))
            {
                return;
            }
            this.rid = proto_util.readULong(msdata);
            PCustomDataType.PPetHp.readLoop(msdata, this.petList);
        }
    }
    // 宠物复活
    public class TrumpPetReliveMsg_38_19 : BaseProto
    {
        public uint petId;
        public ushort code;

        public static int getCode()
        {
            return 9747;
        }

        /// <summary>
        /// petId is read before code, the reverse of the code-then-id order the other replies use.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.petId = proto_util.readUInt(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
    // 提升战灵星级
    public class TrumpPromoteStarMsg_38_3
    {
        public ushort code;
        public uint id;
        public byte star;      // 战灵星级

        public static int getCode()
        {
            return 9731;
        }

        /// <summary>
        /// Same leading layout as TrumpEvolveMsg_38_3 but without the trailing uint addRate, under
        /// the same code 9731.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.star = proto_util.readUByte(msdata);
        }
    }
    // 一键脱下装备
    public class TrumpPutoffEquipMsg_38_56 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 9784;
        }

        /// <summary>
        /// The body is only the ushort status code.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
