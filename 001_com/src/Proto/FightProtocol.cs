/*
 * Decodes incoming messages for smelting, mall, exchange, daily exchange and the Heroes module
 * from a MemoryStream. Each class pairs a static getCode, which returns its numeric message id,
 * with a read method that fills public fields through proto_util calls in a fixed order. Nested
 * records and repeated records are handed to the read or readLoop methods of PCustomDataType
 * types. Constructors create every list or nested object that read later fills, so an instance
 * must be constructed before read is called. No state is shared between classes; each instance
 * holds only the fields its own read set.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    //洗炼材料(刷新)合成
    public class SmeltTransElemMsg_14_48 : BaseProto
    {
        public ushort code;

        public SmeltTransElemMsg_14_48()
        {
        }
        /// <summary>
        /// The id is built from the class-name suffix as module*256+sub, for example 14*256+48 =
        /// 3632; every getCode in this file follows that rule, which gives a quick way to check a
        /// new message's code.
        /// </summary>
        public static int getCode()
        {
            return 3632;
        }
        /// <summary>
        /// The only payload is the ushort result code, so read consumes nothing after it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
    //洗炼
    public class SmeltTransMsg_14_19 : BaseProto
    {
        public ushort code;
        public uint equipId;
        public byte transLvl;
        public byte transExp;
        public SmeltTransMsg_14_19()
        {
        }
        public static int getCode()
        {
            return 3603;
        }
        /// <summary>
        /// The calls must stay in wire order (code, equipId, transLvl, transExp), because each one
        /// consumes the next bytes; swapping two of them would shift every later field onto the
        /// wrong bytes.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.equipId = proto_util.readUInt(msdata);
            // transLvl and transExp are single bytes, so each can only hold 0 to 255.
            this.transLvl = proto_util.readUByte(msdata);
            this.transExp = proto_util.readUByte(msdata);
        }
    }
    //解除绑定
    public class SmeltUnbindMsg_14_50 : BaseProto
    {
        public ushort code;

        public SmeltUnbindMsg_14_50()
        {
        }
        public static int getCode()
        {
            return 3634;
        }
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
    //锻造-精练
    public class SmeltUpgradeMarkMsg_14_17 : BaseProto
    {
        public ushort code;

        public SmeltUpgradeMarkMsg_14_17()
        {
        }
        public static int getCode()
        {
            return 3601;
        }
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
    //新精炼
    public class SmeltUpgradeRefineMsg_14_46 : BaseProto
    {
        public ushort code;
        public uint pos;
        public byte refineGrade;
        public SmeltUpgradeRefineMsg_14_46()
        {
        }
        public static int getCode()
        {
            return 3630;
        }
        /// <summary>
        /// The layout is a ushort code, a uint pos, then a byte refineGrade; pos is the widest
        /// field here, so it must be read with readUInt to stay aligned.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.pos = proto_util.readUInt(msdata);
            this.refineGrade = proto_util.readUByte(msdata);
        }
    }
    //锻造（精练）
    public class SmeltUpgradeStarMsg_14_8 : BaseProto
    {
        public ushort code;
        public uint id;

        public SmeltUpgradeStarMsg_14_8()
        {
        }
        public static int getCode()
        {
            return 3592;
        }
        /// <summary>
        /// The result code is followed by a uint id, so this message consumes two fields, where the
        /// other smelting replies above carry only the code.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }
    //!购买物品
    public class MallBuyGoodsMsg_15_1 : BaseProto
    {
        public ushort code;//__  编码
        public byte page;//__  商品类型 1实物 2体力 3金币 4粮草 5点券 -- 详情本页签下的subtype
        public uint id;//__  物品id
        public uint num;//__  物品数量
        public MallBuyGoodsMsg_15_1()
        {
        }
        public static int getCode()
        {
            return 3841;
        }
        /// <summary>
        /// The page byte sits between the code and the two uint values, so it must be read in that
        /// position even though it is the narrowest field.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.page = proto_util.readUByte(msdata);
            this.id = proto_util.readUInt(msdata);
            this.num = proto_util.readUInt(msdata);
        }
    }
    //!购买限购商城商品
    public class MallDiscountGoodsBuyMsg_15_11 : BaseProto
    {
        public ushort code;
        public uint goodsId;//__商品Id
        public MallDiscountGoodsBuyMsg_15_11()
        {
        }
        public static int getCode()
        {
            return 3851;
        }
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.goodsId = proto_util.readUInt(msdata);
        }
    }
    //!限购商城商品
    public class MallDiscountGoodsMsg_15_10 : BaseProto
    {
        /// <summary>
        /// The constructor creates this list so that read has a non-null list for readLoopUInt to
        /// fill.
        /// </summary>
        public List<uint> list;//__ 商品Id
        public MallDiscountGoodsMsg_15_10()
        {
            this.list = new List<uint>();
        }
        public static int getCode()
        {
            return 3850;
        }
        public void read(MemoryStream msdata)
        {
            // The message has no header fields; the whole payload is the repeated uint sequence
            // handled by readLoopUInt.
            proto_util.readLoopUInt(msdata, this.list);
        }
    }
    //!给好友送东西
    public class MallGiveGoodsMsg_15_3 : BaseProto
    {
        public ushort code;
        public ulong roleId;//!__ __好友id
        public byte page;//!__ __商品类型 1实物 2体力 3金币 4粮草 5点券 -- 详情本页签下的subtype
        public uint id;//!__ __物品id
        public uint num;//!__ __物品数量
        public uint giveMax;//!__ __好友每日可接受赠送总次数
        public uint restServerNum;//!__ __好友今日可接受赠送次数
        public MallGiveGoodsMsg_15_3()
        {
        }
        public static int getCode()
        {
            return 3843;
        }
        /// <summary>
        /// roleId is the only 64-bit value in this layout and is read with readULong; the remaining
        /// six fields follow it in declaration order.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.roleId = proto_util.readULong(msdata);
            this.page = proto_util.readUByte(msdata);
            this.id = proto_util.readUInt(msdata);
            this.num = proto_util.readUInt(msdata);
            this.giveMax = proto_util.readUInt(msdata);
            this.restServerNum = proto_util.readUInt(msdata);
        }
    }
    //!限购信息
    public class MallLimitInfoMsg_15_2 : BaseProto
    {
        public byte page;//__  限购商品类型 1实物 2体力 3金币 4粮草 5点券 -- 详情本页签下的subtype
        public List<PCustomDataType.PSubTypeInfo> list;//__  子类型对象,subtype=0表示总额
        public List<PCustomDataType.PLimitGoods> limit;//__  限购Id item_num (每次生成新的消息)
        public MallLimitInfoMsg_15_2()
        {
            // Both lists are created here because read passes them straight to readLoop without
            // creating them.
            this.list = new List<PCustomDataType.PSubTypeInfo>();
            this.limit = new List<PCustomDataType.PLimitGoods>();
        }
        public static int getCode()
        {
            return 3842;
        }
        /// <summary>
        /// The page byte comes first, then the PSubTypeInfo loop, then the PLimitGoods loop; the
        /// second loop starts where the first one stopped, so their order cannot change.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.page = proto_util.readUByte(msdata);
            PCustomDataType.PSubTypeInfo.readLoop(msdata, this.list);
            PCustomDataType.PLimitGoods.readLoop(msdata, this.limit);
        }
    }
    //!通知好友赠送
    public class MallNoticeGiveMsg_15_4 : BaseProto
    {
        public ulong friendId;//!__ __好友Id
        public string friendName;//!__ __好友名称
        public MallNoticeGiveMsg_15_4()
        {
            // Starting from string.Empty keeps friendName non-null on an instance whose read has
            // not run yet.
            this.friendName = string.Empty;
        }
        public static int getCode()
        {
            return 3844;
        }
        public void read(MemoryStream msdata)
        {
            this.friendId = proto_util.readULong(msdata);
            this.friendName = proto_util.readString(msdata);
        }
    }
    //!推荐商品更换
    public class MallPushGoodsMsg_15_5 : BaseProto
    {
        public uint id;//__  商品id
        public byte page;//__  商品类型 1实物 2体力 3金币 4粮草 5点券 -- 详情本页签下的subtype
        public uint countdown;//__  剩余时长(秒)
        public MallPushGoodsMsg_15_5()
        {
        }
        public static int getCode()
        {
            return 3845;
        }
        /// <summary>
        /// Unlike most replies in this file, this message has no leading result code; the first
        /// field on the wire is the uint id.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.page = proto_util.readUByte(msdata);
            this.countdown = proto_util.readUInt(msdata);
        }
    }
    //!兑换商店兑换
    public class ExchangeDoMsg_16_2 : BaseProto
    {
        public ushort code;
        public ushort id;
        public ushort num;
        public ExchangeDoMsg_16_2()
        {
        }
        public static int getCode()
        {
            return 4098;
        }
        /// <summary>
        /// Here id and num are ushorts, while the mall purchase reads them as uints, so the two
        /// layouts are not interchangeable even though the field names match.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUShort(msdata);
            this.num = proto_util.readUShort(msdata);
        }
    }
    //!兑换商店信息
    public class ExchangeInfoMsg_16_1 : BaseProto
    {
        public List<PCustomDataType.PExchange> list;//__ 道具兑换列表
        public ExchangeInfoMsg_16_1()
        {
            // The list exists before read so that PExchange.readLoop can append decoded entries to
            // it.
            this.list = new List<PCustomDataType.PExchange>();
        }
        public static int getCode()
        {
            return 4097;
        }
        public void read(MemoryStream msdata)
        {
            PCustomDataType.PExchange.readLoop(msdata, this.list);
        }
    }
    //!限时兑换更新
    public class ExchangeUpdateMsg_16_3
    {
        public byte type;//__ 更新类型1本服兑换达到限制次数2全服兑换次数
        public PCustomDataType.PExchange info;//__ 本服或全服兑换
        public ExchangeUpdateMsg_16_3()
        {
            // info is created up front and then filled in place by its own read, so the field is
            // never replaced during decoding.
            this.info = new PCustomDataType.PExchange();
        }
        public static int getCode()
        {
            return 4099;
        }
        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUByte(msdata);
            // The nested PExchange record starts right after the type byte and uses the same
            // reader that the list in ExchangeInfoMsg_16_1 applies to each entry.
            this.info.read(msdata);
        }
    }
    //!兑换每日刷新
    public class DailyExchangeDoMsg_17_2 : BaseProto
    {
        public ushort code;
        public ushort id;//__ 兑换物品id
        public ushort num;//__ 兑换次数
        public DailyExchangeDoMsg_17_2()
        {
        }
        public static int getCode()
        {
            return 4354;
        }
        /// <summary>
        /// The layout matches ExchangeDoMsg_16_2 exactly (three ushorts: code, id, num); only the
        /// message code differs.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUShort(msdata);
            this.num = proto_util.readUShort(msdata);
        }
    }
    //!兑换每日兑换信息
    public class DailyExchangeInfoMsg_17_1 : BaseProto
    {
        public ushort type;//__ 兑换类型 0为推荐栏
        public List<PCustomDataType.PDailyExchange> list;//__ 道具兑换列表
        public DailyExchangeInfoMsg_17_1()
        {
            this.list = new List<PCustomDataType.PDailyExchange>();
        }
        public static int getCode()
        {
            return 4353;
        }
        public void read(MemoryStream msdata)
        {
            // type is read as a ushort before the PDailyExchange loop, so a value of 0 (the
            // recommended tab, per the field comment) still takes up the full field on the wire.
            this.type = proto_util.readUShort(msdata);
            PCustomDataType.PDailyExchange.readLoop(msdata, this.list);
        }
    }
    /// <summary>
    /// Reads three ushorts in order: the result code, the remaining challenge count and the number
    /// of purchases made today.
    /// </summary>
    public class HeroesAddTimesMsg_19_4 : BaseProto
    {
        public ushort code;//__ 协议号
        public ushort restTimes;//__ 今天剩余的挑战次数
        public ushort buyTimes;//__ 今天已经购买次数
        public HeroesAddTimesMsg_19_4()
        {
        }
        public static int getCode()
        {
            return 4868;
        }
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.restTimes = proto_util.readUShort(msdata);
            this.buyTimes = proto_util.readUShort(msdata);
        }
    }
    //! 被人挑战收到消息
    public class HeroesBeChallengeMsg_19_6 : BaseProto
    {
        public HeroesBeChallengeMsg_19_6()
        {
        }
        public static int getCode()
        {
            return 4870;
        }
        /// <summary>
        /// The body is empty, so this message carries no payload and read consumes no bytes; its
        /// arrival is the whole signal.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }
    }
    //! pve竞技场战斗开始
    public class HeroesChallengeBeginMsg_19_10 : BaseProto
    {
        public ushort code;
        public PCustomDataType.PRobot vsInfo;
        public HeroesChallengeBeginMsg_19_10()
        {
            // vsInfo is created here so that read can fill it in place, and so that it still holds
            // a blank PRobot if read stops early.
            this.vsInfo = new PCustomDataType.PRobot();
        }
        public static int getCode()
        {
            return 4874;
        }
        public void read(MemoryStream msdata)
        {
            // This is the only read in the file that checks a checksum first; if IsChecksumValid
            // returns false, read leaves before touching any field, so code stays 0 and vsInfo
            // keeps its constructor value.
            if (!proto_util.IsChecksumValid(msdata)) { return; };
            this.code = proto_util.readUShort(msdata);
            this.vsInfo.read(msdata);
        }
    }
    //! 挑战结果回复
    public class HeroesChallengeMsg_19_5 : BaseProto
    {
        public ushort code;
        public ushort pos;//__ 排名
        public uint cd;//__ 挑战cd
        public byte result;//__ 挑战结果
        public uint diamReward;//__ 挑战赢返回钻石数量
        public uint challengeReward;//__ 挑战奖励
        public HeroesChallengeMsg_19_5()
        {
        }
        public static int getCode()
        {
            return 4869;
        }
        /// <summary>
        /// The six fields have mixed widths (ushort, ushort, uint, byte, uint, uint), and each call
        /// must use the matching width, or every field after it is misread.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.pos = proto_util.readUShort(msdata);
            this.cd = proto_util.readUInt(msdata);
            this.result = proto_util.readUByte(msdata);
            this.diamReward = proto_util.readUInt(msdata);
            this.challengeReward = proto_util.readUInt(msdata);
        }
    }
    //! 清除cd
    public class HeroesClearCdMsg_19_3 : BaseProto
    {
        public ushort code;
        public HeroesClearCdMsg_19_3()
        {
        }
        public static int getCode()
        {
            return 4867;
        }
        public void read(MemoryStream msdata)
        {
            // Only the result code is read; no payload follows it.
            this.code = proto_util.readUShort(msdata);
        }
    }
    //! 获取对战双方的5个位置信息
    public class HeroesGetPosInfoMsg_19_12 : BaseProto
    {
        public List<PCustomDataType.PHeroes> list;
        public HeroesGetPosInfoMsg_19_12()
        {
            this.list = new List<PCustomDataType.PHeroes>();
        }
        public static int getCode()
        {
            return 4876;
        }
        public void read(MemoryStream msdata)
        {
            // All entries come from one PHeroes.readLoop call, so the list length is whatever the
            // stream encodes and is not checked against any fixed count.
            PCustomDataType.PHeroes.readLoop(msdata, this.list);
        }
    }
    //! 挑战历史列表
    public class HeroesHistoryMsg_19_7 : BaseProto
    {
        public List<PCustomDataType.PHistory> history;
        public HeroesHistoryMsg_19_7()
        {
            this.history = new List<PCustomDataType.PHistory>();
        }
        public static int getCode()
        {
            return 4871;
        }
        public void read(MemoryStream msdata)
        {
            // The history list is filled entirely by PHistory.readLoop; there are no header fields
            // before the loop.
            PCustomDataType.PHistory.readLoop(msdata, this.history);
        }
    }
    //! 个人挑战历史列表
    public class HeroesHistoryPeronalMsg_19_8 : BaseProto
    {
        public List<PCustomDataType.PHeroesHistory> history;
        public HeroesHistoryPeronalMsg_19_8()
        {
            this.history = new List<PCustomDataType.PHeroesHistory>();
        }
        public static int getCode()
        {
            return 4872;
        }
        public void read(MemoryStream msdata)
        {
            // This message uses the PHeroesHistory record type, so its entries are not decoded the
            // same way as those of HeroesHistoryMsg_19_7.
            PCustomDataType.PHeroesHistory.readLoop(msdata, this.history);
        }
    }
    /// <summary>
    /// Decodes the same way as HeroesGetPosInfoMsg_19_12: one PHeroes loop into a list created by
    /// the constructor, told apart only by the message code 4866.
    /// </summary>
    public class HeroesNearMsg_19_2 : BaseProto
    {
        public List<PCustomDataType.PHeroes> list;
        public HeroesNearMsg_19_2()
        {
            this.list = new List<PCustomDataType.PHeroes>();
        }
        public static int getCode()
        {
            return 4866;
        }
        public void read(MemoryStream msdata)
        {
            PCustomDataType.PHeroes.readLoop(msdata, this.list);
        }
    }
    //! 竞技场被挑战的消息
    public class HeroesNewBeChallengedMsg_19_11 : BaseProto
    {
        public byte count;
        public HeroesNewBeChallengedMsg_19_11()
        {
        }
        public static int getCode()
        {
            return 4875;
        }
        public void read(MemoryStream msdata)
        {
            // count is one byte, so values above 255 cannot be carried by this message.
            this.count = proto_util.readUByte(msdata);
        }
    }
}
