/*
 * Defines server-to-client messages for the flower, liveness and red-packet modules as BaseProto
 * subclasses, each of whose read method decodes its fields from a MemoryStream in a fixed order
 * using proto_util helpers and nested PCustomDataType readers. Each class has a static getCode
 * equal to module number times 256 plus message number, matching the two numbers at the end of its
 * class name. Constructors create the lists, nested objects and empty strings ahead of time, so
 * read can fill them in place. read starts at the stream's current position, so the caller must
 * place the stream at the start of the message body.
 */
namespace Proto
{
    using System.IO;
    using System.Collections.Generic;
    
    // 鲜花log消息
    public class FlowerFlowerLogMsg_52_11 : BaseProto 
    {
        /// <summary>
        /// type, page and totalPage are each a single unsigned byte on the wire, so each ranges
        /// from 0 to 255.
        /// </summary>
        public byte type;
        public byte page;
        public byte totalPage;
        public List<PCustomDataType.PFlowerLog> list;
        
        public FlowerFlowerLogMsg_52_11()
        {
            // The list is created here because read hands it to PFlowerLog.readLoop to be filled,
            // rather than assigning a new list.
            list = new List<PCustomDataType.PFlowerLog>();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            // Module 52, message 11: 52 * 256 + 11 = 13323.
            return 13323;
        }
        
        public void read(MemoryStream msdata)
        {
            // Wire order is type, page, totalPage, then the log entries. Reordering these reads
            // would shift every later field onto the wrong bytes.
            type = proto_util.readUByte(msdata);
            page = proto_util.readUByte(msdata);
            totalPage = proto_util.readUByte(msdata);
            // The log entries are decoded only after the three one-byte header fields.
            PCustomDataType.PFlowerLog.readLoop(msdata, list);
        }
        
    }
    // 鲜花历史记录
    public class FlowerGlobalHistoryMsg_52_8 : BaseProto 
    {
        public List<PCustomDataType.PFlowerGlobal> list;
        
        public FlowerGlobalHistoryMsg_52_8()
        {
            list = new List<PCustomDataType.PFlowerGlobal>();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            // 52 * 256 + 8 = 13320.
            return 13320;
        }
        
        public void read(MemoryStream msdata)
        {
            // The body has no header fields and is decoded entirely as the global flower list.
            PCustomDataType.PFlowerGlobal.readLoop(msdata, list);
        }
        
    }
    // PFlowerPresentMsg
    // 赠送鲜花
    public class FlowerPresentMsg_52_3 : BaseProto 
    {
        public ushort code;
        
        public FlowerPresentMsg_52_3()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            // 52 * 256 + 3 = 13315.
            return 13315;
        }
        
        public void read(MemoryStream msdata)
        {
            // The whole body is one two-byte unsigned status code.
            code = proto_util.readUShort(msdata);
        }
        
    }
    // 鲜花读取（点亮）
    public class FlowerReadMsg_52_6 : BaseProto 
    {
        public ushort code;
        public uint presentTime;
        public byte type;
        public ushort times;
        public PCustomDataType.PFlowerRole sender;
        
        public FlowerReadMsg_52_6()
        {
            // sender is created here because read calls sender.read on it in place. A null sender
            // would throw NullReferenceException.
            sender = new PCustomDataType.PFlowerRole();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13318;
        }
        
        public void read(MemoryStream msdata)
        {
            // Wire order is code (2 bytes), presentTime (4), type (1), times (2), then the sender
            // record.
            code = proto_util.readUShort(msdata);
            presentTime = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            times = proto_util.readUShort(msdata);
            // sender decodes its own fields from the same stream, continuing where times ended. It
            // must stay the last read.
            sender.read(msdata);
        }
        
    }
    // 鲜花接收记录
    public class FlowerReceiveMsg_52_5 : BaseProto 
    {
        public List<PCustomDataType.PFlowerRecv> list;
        
        public FlowerReceiveMsg_52_5()
        {
            list = new List<PCustomDataType.PFlowerRecv>();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13317;
        }
        
        public void read(MemoryStream msdata)
        {
            // Uses the same PFlowerRecv reader as FlowerSelfHistoryMsg_52_7, so both lists share
            // one entry layout.
            PCustomDataType.PFlowerRecv.readLoop(msdata, list);
        }
        
    }
    // HIRecvCountMsg
    // 鲜花数量
    public class FlowerRecvCountMsg_52_1 : BaseProto 
    {
        public uint count;
        
        public FlowerRecvCountMsg_52_1()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13313;
        }
        
        public void read(MemoryStream msdata)
        {
            // count is read as a four-byte unsigned integer.
            count = proto_util.readUInt(msdata);
        }
        
    }
    // 鲜花蛋总数
    public class FlowerRecvEggMsg_52_14 : BaseProto 
    {
        public uint num;
        
        public FlowerRecvEggMsg_52_14()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            // 52 * 256 + 14 = 13326.
            return 13326;
        }
        
        public void read(MemoryStream msdata)
        {
            num = proto_util.readUInt(msdata);
        }
        
    }
    // 接收鲜花log未阅读情况
    public class FlowerRecvLogUnreadMsg_52_13 : BaseProto 
    {
        public byte state;
        
        public FlowerRecvLogUnreadMsg_52_13()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13325;
        }
        
        public void read(MemoryStream msdata)
        {
            // state is a single unsigned byte.
            state = proto_util.readUByte(msdata);
        }
        
    }
    // 接收鲜花消息数量
    public class FlowerRecvMsgNumMsg_52_5 : BaseProto 
    {
        public ushort num;
        public ushort eggNum;
        
        public FlowerRecvMsgNumMsg_52_5()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            // 52 * 256 + 5 = 13317.
            return 13317;
        }
        
        public void read(MemoryStream msdata)
        {
            // num comes before eggNum, and both are two-byte unsigned values.
            num = proto_util.readUShort(msdata);
            eggNum = proto_util.readUShort(msdata);
        }
        
    }
    // 角色基本信息
    public class FlowerRoleFlowerInfoMsg_52_4 : BaseProto 
    {
        public ushort code;
        public ulong roleId;
        public byte job;
        public byte sex;
        public ushort lvl;
        public string name;
        public uint flower;
        public uint charm;
        
        public FlowerRoleFlowerInfoMsg_52_4()
        {
            // name starts as an empty string, so it is never null even before read runs.
            name = string.Empty;
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13316;
        }
        
        public void read(MemoryStream msdata)
        {
            // Wire order is code, roleId (8 bytes), job, sex, lvl, name, flower, charm.
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            job = proto_util.readUByte(msdata);
            sex = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            // flower and charm are read after the string, so their positions depend on where
            // readString leaves the stream.
            name = proto_util.readString(msdata);
            flower = proto_util.readUInt(msdata);
            charm = proto_util.readUInt(msdata);
        }
        
    }
    // HIMsg
    // 鲜花历史记录
    public class FlowerSelfHistoryMsg_52_7 : BaseProto 
    {
        public List<PCustomDataType.PFlowerRecv> list;
        
        public FlowerSelfHistoryMsg_52_7()
        {
            list = new List<PCustomDataType.PFlowerRecv>();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13319;
        }
        
        public void read(MemoryStream msdata)
        {
            // The whole body is a PFlowerRecv list, decoded into the list created in the
            // constructor.
            PCustomDataType.PFlowerRecv.readLoop(msdata, list);
        }
        
    }
    // 玩家前端主动请求0号次活跃数据.
    public class LivenessCoinMsg_53_0 : BaseProto 
    {
        public uint value;
        
        public LivenessCoinMsg_53_0()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            // Module 53 starts at 53 * 256 = 13568, and this is message 0.
            return 13568;
        }
        
        public void read(MemoryStream msdata)
        {
            value = proto_util.readUInt(msdata);
        }
        
    }
    // IDailyReward
    // 领取每日星火奖废弃
    public class LivenessDailyRewardMsg_53_6 : BaseProto 
    {
        public ushort code;
        public uint id;
        
        public LivenessDailyRewardMsg_53_6()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13574;
        }
        
        public void read(MemoryStream msdata)
        {
            // code is read first, then id as a four-byte unsigned integer.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
        
    }
    // 领取奖励.
    public class LivenessGetRewardMsg_53_3 : BaseProto 
    {
        public ushort code;
        public ushort id;
        
        public LivenessGetRewardMsg_53_3()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13571;
        }
        
        public void read(MemoryStream msdata)
        {
            // Unlike LivenessDailyRewardMsg_53_6, id here is only a two-byte unsigned short, so
            // the body is four bytes in total.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUShort(msdata);
        }
        
    }
    // 直接升级
    public class LivenessGodStoneMsg_53_4 : BaseProto 
    {
        public ushort id;
        public uint value;
        
        public LivenessGodStoneMsg_53_4()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13572;
        }
        
        public void read(MemoryStream msdata)
        {
            // id (2 bytes) is read before value (4 bytes).
            id = proto_util.readUShort(msdata);
            value = proto_util.readUInt(msdata);
        }
        
    }
    // 通知神石升级.
    public class LivenessGodStoneUpgradeMsg_53_5 : BaseProto 
    {
        public ushort code;
        
        public LivenessGodStoneUpgradeMsg_53_5()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13573;
        }
        
        public void read(MemoryStream msdata)
        {
            // The body is a single two-byte status code.
            code = proto_util.readUShort(msdata);
        }
        
    }
    // ILivenessInfoMsg
    // 活跃活动详情、全部。
    public class LivenessInfoMsg_53_1 : BaseProto 
    {
        public ushort value;
        /// <summary>
        /// rewardInfo holds two-byte unsigned values, filled by proto_util.readLoopUShort.
        /// </summary>
        public List<ushort> rewardInfo;
        public List<PCustomDataType.PLiveness> info;
        
        public LivenessInfoMsg_53_1()
        {
            rewardInfo = new List<ushort>();
            info = new List<PCustomDataType.PLiveness>();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13569;
        }
        
        public void read(MemoryStream msdata)
        {
            // Wire order is value, then the rewardInfo list, then the PLiveness list. Each list
            // starts where the previous field ended.
            value = proto_util.readUShort(msdata);
            proto_util.readLoopUShort(msdata, rewardInfo);
            PCustomDataType.PLiveness.readLoop(msdata, info);
        }
        
    }
    // 每日星火进度与领取奖励更新
    public class LivenessInfoUpdateMsg_53_2 : BaseProto 
    {
        public ushort value;
        public PCustomDataType.PLiveness info;
        
        public LivenessInfoUpdateMsg_53_2()
        {
            // info is created here because read decodes into this existing object rather than
            // replacing it.
            info = new PCustomDataType.PLiveness();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13570;
        }
        
        public void read(MemoryStream msdata)
        {
            value = proto_util.readUShort(msdata);
            // info's own reader consumes the rest of this message after value.
            info.read(msdata);
        }
        
    }
    // 红包祝福语
    public class RedPacketBlessWordsMsg_54_5 : BaseProto 
    {
        public ushort code;
        public uint packetId;
        public string blessWords;
        
        public RedPacketBlessWordsMsg_54_5()
        {
            blessWords = string.Empty;
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            // 54 * 256 + 5 = 13829.
            return 13829;
        }
        
        public void read(MemoryStream msdata)
        {
            // Wire order is code, packetId (4 bytes), then the blessing text.
            code = proto_util.readUShort(msdata);
            packetId = proto_util.readUInt(msdata);
            blessWords = proto_util.readString(msdata);
        }
        
    }
    // 删除有人抢了你的红包的消息
    public class RedPacketDeleteNewMsg_54_11 : BaseProto 
    {
        public uint packetId;
        
        public RedPacketDeleteNewMsg_54_11()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13835;
        }
        
        public void read(MemoryStream msdata)
        {
            // The body is one four-byte packet id.
            packetId = proto_util.readUInt(msdata);
        }
        
    }
    // 抢红包
    public class RedPacketGrabMsg_54_9 : BaseProto 
    {
        public ushort code;
        // 红包id
        public uint packetId;
        // 获得的钻石数量
        public uint receiveDiam;
        
        public RedPacketGrabMsg_54_9()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13833;
        }
        
        public void read(MemoryStream msdata)
        {
            // code, packetId and receiveDiam are read in that order. packetId and receiveDiam are
            // four-byte unsigned values.
            code = proto_util.readUShort(msdata);
            packetId = proto_util.readUInt(msdata);
            receiveDiam = proto_util.readUInt(msdata);
        }
        
    }
    // 一键抢红包
    public class RedPacketGrabOnekeyMsg_54_12 : BaseProto 
    {
        public ushort code;
        /// <summary>
        /// Filled by PKeyValue.readLoop in read. A new list is created in the constructor so the
        /// reader has a target.
        /// </summary>
        public List<PCustomDataType.PKeyValue> list;
        
        public RedPacketGrabOnekeyMsg_54_12()
        {
            list = new List<PCustomDataType.PKeyValue>();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13836;
        }
        
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // The key-value list is decoded only after the two-byte code.
            PCustomDataType.PKeyValue.readLoop(msdata, list);
        }
        
    }
    // IHongBaoMsg
    // 红包详细信息
    public class RedPacketInfoMsg_54_1 : BaseProto 
    {
        public uint sendMoney;
        public uint sendPacket;
        public uint receiveDiam;
        public uint receivePacket;
        // 手气最佳红包索引
        public ushort bestLuck;
        
        public RedPacketInfoMsg_54_1()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13825;
        }
        
        public void read(MemoryStream msdata)
        {
            // Four four-byte totals are read in order, followed by the two-byte bestLuck index.
            sendMoney = proto_util.readUInt(msdata);
            sendPacket = proto_util.readUInt(msdata);
            receiveDiam = proto_util.readUInt(msdata);
            receivePacket = proto_util.readUInt(msdata);
            bestLuck = proto_util.readUShort(msdata);
        }
        
    }
    // 请求钻石红包
    public class RedPacketMoneyMsg_54_0 : BaseProto 
    {
        public uint packetMoney;
        
        public RedPacketMoneyMsg_54_0()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13824;
        }
        
        public void read(MemoryStream msdata)
        {
            // The body is one four-byte unsigned amount.
            packetMoney = proto_util.readUInt(msdata);
        }
        
    }
    // 红包id同步
    public class RedPacketNewMsg_54_3 : BaseProto 
    {
        public List<uint> idList;
        
        public RedPacketNewMsg_54_3()
        {
            // idList is filled by proto_util.readLoopUInt, so it must exist before read is called.
            idList = new List<uint>();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13827;
        }
        
        public void read(MemoryStream msdata)
        {
            // The whole body is a list of four-byte unsigned packet ids.
            proto_util.readLoopUInt(msdata, idList);
        }
        
    }
    // 有人抢了你的红包
    public class RedPacketNotifyGrabedMsg_54_10 : BaseProto 
    {
        public ulong roleId;
        public byte job;
        public string name;
        public uint diam;
        
        public RedPacketNotifyGrabedMsg_54_10()
        {
            name = string.Empty;
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13834;
        }
        
        public void read(MemoryStream msdata)
        {
            // Wire order is roleId (8 bytes), job (1), name, then diam (4).
            roleId = proto_util.readULong(msdata);
            job = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
            diam = proto_util.readUInt(msdata);
        }
        
    }
    // 红包消息
    public class RedPacketPacketInfoMsg_54_4 : BaseProto 
    {
        public ushort code;
        public PCustomDataType.PRecvRedPacket packet;
        
        public RedPacketPacketInfoMsg_54_4()
        {
            // packet is created here because read decodes into it in place through
            // PRecvRedPacket.read.
            packet = new PCustomDataType.PRecvRedPacket();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13828;
        }
        
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // The packet record follows the two-byte code and uses the same layout as the list
            // entries in RedPacketRecvInfoMsg_54_8.
            packet.read(msdata);
        }
        
    }
    // 发红包
    public class RedPacketPresentPacketMsg_54_2 : BaseProto 
    {
        public ushort code;
        // 已发送的红包id,为0表示发送失败
        public uint packetId;
        /// <summary>
        /// isPassward is one unsigned byte read after packetId.
        /// </summary>
        public byte isPassward;
        
        public RedPacketPresentPacketMsg_54_2()
        {
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13826;
        }
        
        public void read(MemoryStream msdata)
        {
            // Wire order is code (2 bytes), packetId (4), isPassward (1).
            code = proto_util.readUShort(msdata);
            packetId = proto_util.readUInt(msdata);
            isPassward = proto_util.readUByte(msdata);
        }
        
    }
    // 红包消息
    public class RedPacketRecvInfoMsg_54_8 : BaseProto 
    {
        public byte page;
        public byte totalPage;
        public List<PCustomDataType.PRecvRedPacket> list;
        
        public RedPacketRecvInfoMsg_54_8()
        {
            list = new List<PCustomDataType.PRecvRedPacket>();
        }
        
        // 模块号_消息号
        public static int getCode()
        {
            return 13832;
        }
        
        public void read(MemoryStream msdata)
        {
            // page and totalPage are one byte each, so each ranges from 0 to 255.
            page = proto_util.readUByte(msdata);
            totalPage = proto_util.readUByte(msdata);
            // The red-packet entries follow the two page bytes and are appended to the list
            // created in the constructor.
            PCustomDataType.PRecvRedPacket.readLoop(msdata, list);
        }
        
    }
}
