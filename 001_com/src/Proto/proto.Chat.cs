/*
 * Defines inbound message classes for the chat module and the job duel module, and each class
 * decodes a fixed sequence of fields from a MemoryStream using proto_util readers. Every class
 * pairs a static getCode with a read method that fills its public fields in wire order. The
 * getCode value equals the module number times 256 plus the sub number in the class name, so 102 *
 * 256 + 13 = 26125 and 10 * 256 + 2 = 2562. Constructors create lists, nested records and strings,
 * so a fresh instance holds empty values rather than null. Nested records are decoded by
 * PCustomDataType types through their own read or readLoop.
 */
using System.IO;
using System.Collections.Generic;
using XLua;

namespace Proto 
{
/// <summary>
/// [IN]请求竞猜加载数据
/// </summary>
public class JobDuelBetMsg_102_13 : BaseProto {
    public ushort code;
    public byte job;
    public byte section;
    public bool isUpdate;
    public List<PCustomDataType.PJobDuelBet> list;
    /// <summary>
    /// The list is created here because read passes this same instance to PJobDuelBet.readLoop
    /// instead of assigning a new list, so a message that has not been read yet still exposes an
    /// empty list.
    /// </summary>
    public JobDuelBetMsg_102_13() {
        list = new List<PCustomDataType.PJobDuelBet> ();
    }
    /// <summary>
    /// 102 * 256 = 26112, and 26112 + 13 = 26125, which matches the 102_13 suffix. Each getCode
    /// below follows the same rule.
    /// </summary>
    public static int getCode() {
        return 26125;
    }
    /// <summary>
    /// Each proto_util call reads from the stream's current position, so the reads must stay in
    /// this order: code, job, section and isUpdate, then the PJobDuelBet entries. Reordering or
    /// dropping a read shifts every later field.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        job = proto_util.readUByte(msdata);
        section = proto_util.readUByte(msdata);
        isUpdate = proto_util.readBool(msdata);
        // The bet list is the last field, so its entries are the final data this message reads.
        PCustomDataType.PJobDuelBet.readLoop(msdata, list);
    }
}

/// <summary>
/// [IN]职业斗技战斗结果
/// </summary>
public class JobDuelBattleResultMsg_102_7 : BaseProto {
    public byte result;
    public ushort times;
    public byte scoreOperate;
    public uint score;
    public List<PCustomDataType.PKeyValue> itemReward;
    public byte reason;
    public JobDuelBattleResultMsg_102_7() {
        itemReward = new List<PCustomDataType.PKeyValue> ();
    }
    /// <summary>
    /// 26112 + 7 = 26119, the 102_7 sub number.
    /// </summary>
    public static int getCode() {
        return 26119;
    }
    /// <summary>
    /// The itemReward list sits between score and reason. The PKeyValue loop reader must stop
    /// exactly at the end of the list, otherwise reason is read from the wrong position.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        result = proto_util.readUByte(msdata);
        times = proto_util.readUShort(msdata);
        scoreOperate = proto_util.readUByte(msdata);
        score = proto_util.readUInt(msdata);
        PCustomDataType.PKeyValue.readLoop(msdata, itemReward);
        reason = proto_util.readUByte(msdata);
    }
}

/// <summary>
/// [IN]职业斗技匹配结果
/// </summary>
public class JobDuelMatchResultMsg_102_6 : BaseProto {
    public byte group;
    public ulong otherId;
    public ushort serverId;
    public byte job;
    public string name;
    /// <summary>
    /// name starts as an empty string, so code that reads it before read runs gets an empty string
    /// rather than null.
    /// </summary>
    public JobDuelMatchResultMsg_102_6() {
        name = string.Empty;
    }
    public static int getCode() {
        return 26118;
    }
    /// <summary>
    /// The layout is group, otherId, serverId and job, with the name string last. Only name needs a
    /// constructor default, because the numeric fields already default to zero.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        group = proto_util.readUByte(msdata);
        otherId = proto_util.readULong(msdata);
        serverId = proto_util.readUShort(msdata);
        job = proto_util.readUByte(msdata);
        name = proto_util.readString(msdata);
    }
}

/// <summary>
/// [IN]扫荡响应
/// </summary>
public class JobDuelMopUpMsg_102_8 : BaseProto {
    public ushort code;
    public byte opt;
    public byte mopUpState;
    /// <summary>
    /// 26112 + 8 = 26120.
    /// </summary>
    public static int getCode() {
        return 26120;
    }
    /// <summary>
    /// The three fields are read in order: the code first, then opt, then mopUpState.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        opt = proto_util.readUByte(msdata);
        mopUpState = proto_util.readUByte(msdata);
    }
}

/// <summary>
/// [IN]取消匹配响应
/// </summary>
public class JobDuelCancelMatchMsg_102_5 : BaseProto {
    public ushort code;
    /// <summary>
    /// 26112 + 5 = 26117. This class has the same single ushort layout as
    /// JobDuelClickMatchMsg_102_4, so only getCode tells the two apart.
    /// </summary>
    public static int getCode() {
        return 26117;
    }
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
    }
}

/// <summary>
/// [IN]点击匹配响应
/// </summary>
public class JobDuelClickMatchMsg_102_4 : BaseProto {
    public ushort code;
    /// <summary>
    /// 26112 + 4 = 26116. The layout is identical to the cancel-match response above.
    /// </summary>
    public static int getCode() {
        return 26116;
    }
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
    }
}

/// <summary>
/// [IN]私聊请求响应
/// </summary>
public class ChatPrivateChatMsg_10_2 : BaseProto {
    public ushort code;
    public ulong roleId;
    public string roleName;
    public string content;
    public string soundId;
    public byte soundLen;
    public byte chatBeautify;
    public ushort photoFrame;
    public ushort chatBubble;
    public byte isMuse;
    /// <summary>
    /// All three string fields start empty. The numeric fields, including soundLen and isMuse, keep
    /// their default of zero until read runs.
    /// </summary>
    public ChatPrivateChatMsg_10_2() {
        roleName = string.Empty;
        content = string.Empty;
        soundId = string.Empty;
    }
    /// <summary>
    /// 10 * 256 = 2560, and 2560 + 2 = 2562. The chat classes all use module 10.
    /// </summary>
    public static int getCode() {
        return 2562;
    }
    /// <summary>
    /// The reads follow the order code, roleId, the three strings, then soundLen, chatBeautify,
    /// photoFrame, chatBubble and isMuse. soundLen is a byte, so its value can only range from 0 to
    /// 255.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        roleId = proto_util.readULong(msdata);
        roleName = proto_util.readString(msdata);
        content = proto_util.readString(msdata);
        soundId = proto_util.readString(msdata);
        soundLen = proto_util.readUByte(msdata);
        chatBeautify = proto_util.readUByte(msdata);
        photoFrame = proto_util.readUShort(msdata);
        chatBubble = proto_util.readUShort(msdata);
        isMuse = proto_util.readUByte(msdata);
    }
}

/// <summary>
/// [IN]频道喇叭请求响应
/// </summary>
public class ChatReqMsg_10_1 : BaseProto {
    public ushort code;
    public byte remCd;
    public static int getCode() {
        // 2560 + 1 = 2561. remCd is a single byte, so it holds values from 0 to 255.
        return 2561;
    }
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        remCd = proto_util.readUByte(msdata);
    }
}

/// <summary>
/// [IN]查看玩家请求界面信息响应
/// </summary>
public class ChatReportMsg_10_31 : BaseProto {
    public ushort code;
    public static int getCode() {
        // 2560 + 31 = 2591. The body is only a ushort code, the same layout as
        // ChatGmAdviceMsg_10_8 and the job duel click and cancel responses.
        return 2591;
    }
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
    }
}

/// <summary>
/// [IN]频道聊天推送
/// </summary>
public class ChatPublicChatMsg_10_3 : BaseProto {
    public ushort code;
    public byte chatType;
    public ulong roleId;
    public string roleName;
    public byte roleJob;
    public ushort roleLvl;
    public byte roleSex;
    public byte roleVip;
    public string content;
    public string customIcon;
    public byte chatBeautify;
    public ushort photoFrame;
    public ushort chatBubble;
    /// <summary>
    /// roleName, content and customIcon start empty. The numeric role fields default to zero.
    /// </summary>
    public ChatPublicChatMsg_10_3() {
        roleName = string.Empty;
        content = string.Empty;
        customIcon = string.Empty;
    }
    public static int getCode() {
        return 2563;
    }
    /// <summary>
    /// The fields from code through roleVip have the same order as in ChatRollDiceMsg_10_21. After
    /// roleVip, this message reads the content string, and the roll-dice message reads roleCamp and
    /// point instead. This message also ends at chatBubble, without an isMuse byte.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        chatType = proto_util.readUByte(msdata);
        roleId = proto_util.readULong(msdata);
        roleName = proto_util.readString(msdata);
        roleJob = proto_util.readUByte(msdata);
        roleLvl = proto_util.readUShort(msdata);
        roleSex = proto_util.readUByte(msdata);
        roleVip = proto_util.readUByte(msdata);
        content = proto_util.readString(msdata);
        customIcon = proto_util.readString(msdata);
        chatBeautify = proto_util.readUByte(msdata);
        photoFrame = proto_util.readUShort(msdata);
        chatBubble = proto_util.readUShort(msdata);
    }
}

/// <summary>
/// [IN]掷骰子请求响应
/// </summary>
public class ChatRollDiceMsg_10_21 : BaseProto {
    public ushort code;
    public byte chatType;
    public ulong roleId;
    public string roleName;
    public byte roleJob;
    public ushort roleLvl;
    public byte roleSex;
    public byte roleVip;
    public byte roleCamp;
    public byte point;
    public string customIcon;
    public byte chatBeautify;
    public ushort photoFrame;
    public ushort chatBubble;
    public byte isMuse;
    /// <summary>
    /// There is no content field here, so only roleName and customIcon need empty-string defaults.
    /// </summary>
    public ChatRollDiceMsg_10_21() {
        roleName = string.Empty;
        customIcon = string.Empty;
    }
    public static int getCode() {
        // 2560 + 21 = 2581.
        return 2581;
    }
    /// <summary>
    /// point is read right after roleCamp and before customIcon. Both are single bytes, so point
    /// can only range from 0 to 255.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        chatType = proto_util.readUByte(msdata);
        roleId = proto_util.readULong(msdata);
        roleName = proto_util.readString(msdata);
        roleJob = proto_util.readUByte(msdata);
        roleLvl = proto_util.readUShort(msdata);
        roleSex = proto_util.readUByte(msdata);
        roleVip = proto_util.readUByte(msdata);
        roleCamp = proto_util.readUByte(msdata);
        point = proto_util.readUByte(msdata);
        customIcon = proto_util.readString(msdata);
        chatBeautify = proto_util.readUByte(msdata);
        photoFrame = proto_util.readUShort(msdata);
        chatBubble = proto_util.readUShort(msdata);
        isMuse = proto_util.readUByte(msdata);
    }
}

/// <summary>
/// [IN]历史私聊记录响应
/// </summary>
public class ChatOfflineWordsMsg_10_23 : BaseProto {
    public PCustomDataType.PStranger player;
    public List<PCustomDataType.POfflineWords> list;
    /// <summary>
    /// player must exist before read, because read calls player.read on this instance rather than
    /// creating a new one. Without this line that call would throw a NullReferenceException.
    /// </summary>
    public ChatOfflineWordsMsg_10_23() {
        player = new PCustomDataType.PStranger();
        list = new List<PCustomDataType.POfflineWords> ();
    }
    public static int getCode() {
        return 2583;
    }
    public void read(System.IO.MemoryStream msdata) {
        // The PStranger record is decoded first and must consume exactly its own bytes, because
        // the POfflineWords list is read from wherever it stops.
        player.read(msdata);
        PCustomDataType.POfflineWords.readLoop(msdata, list);
    }
}

/// <summary>
/// [IN]陌生人记录数据响应
/// </summary>
public class ChatStangerMsg_10_22 : BaseProto {
    public List<PCustomDataType.PStranger> list;
    public ChatStangerMsg_10_22() {
        list = new List<PCustomDataType.PStranger> ();
    }
    public static int getCode() {
        return 2582;
    }
    public void read(System.IO.MemoryStream msdata) {
        // The whole message is one PStranger list, filled into the list created by the
        // constructor.
        PCustomDataType.PStranger.readLoop(msdata, list);
    }
}

/// <summary>
/// [IN]音频配置响应
/// </summary>
public class ChatSoundConfigMsg_10_20 : BaseProto {
    public string soundKey;
    public string soundUrl;
    public ChatSoundConfigMsg_10_20() {
        soundKey = string.Empty;
        soundUrl = string.Empty;
    }
    public static int getCode() {
        return 2580;
    }
    /// <summary>
    /// The key comes before the URL. Both default to empty strings until read runs.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        soundKey = proto_util.readString(msdata);
        soundUrl = proto_util.readString(msdata);
    }
}

/// <summary>
/// [IN]gm广播响应
/// </summary>
public class ChatSysAnounceMsg_10_6 : BaseProto {
    public string content;
    public string httpLink;
    public ChatSysAnounceMsg_10_6() {
        content = string.Empty;
        httpLink = string.Empty;
    }
    public static int getCode() {
        // 2560 + 6 = 2566.
        return 2566;
    }
    public void read(System.IO.MemoryStream msdata) {
        // content is read before httpLink. Swapping them would put each string in the other's
        // field without any error.
        content = proto_util.readString(msdata);
        httpLink = proto_util.readString(msdata);
    }
}

/// <summary>
/// [IN]系统谣言响应
/// </summary>
public class ChatRumorMsg_10_7 : BaseProto {
    public byte channel;
    public uint typeId;
    public byte showType;
    public List<PCustomDataType.PRumor> content;
    public ChatRumorMsg_10_7() {
        content = new List<PCustomDataType.PRumor> ();
    }
    public static int getCode() {
        return 2567;
    }
    /// <summary>
    /// Three scalars come first, then the PRumor list. Note that content here is a list of PRumor
    /// records, not a string as in the other classes.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        channel = proto_util.readUByte(msdata);
        typeId = proto_util.readUInt(msdata);
        showType = proto_util.readUByte(msdata);
        PCustomDataType.PRumor.readLoop(msdata, content);
    }
}

/// <summary>
/// [IN]喇叭有效期响应
/// </summary>
public class ChatHornLengthMsg_10_5 : BaseProto {
    public byte length;
    public static int getCode() {
        // 2560 + 5 = 2565. length is one byte, so its value ranges from 0 to 255.
        return 2565;
    }
    public void read(System.IO.MemoryStream msdata) {
        length = proto_util.readUByte(msdata);
    }
}

/// <summary>
/// [IN]埋点响应
/// </summary>
public class ChatGmAdviceMsg_10_8 : BaseProto {
    public ushort code;
    public static int getCode() {
        return 2568;
    }
    public void read(System.IO.MemoryStream msdata) {
        // The ushort code is the whole body of this message.
        code = proto_util.readUShort(msdata);
    }
}

/// <summary>
/// [IN]物品查看信息响应
/// </summary>
public class ChatShowInfoMsg_10_4 : BaseProto {
    public ushort code;
    public byte type;
    public List<PCustomDataType.PGoods> goodsInfo;
    public ChatShowInfoMsg_10_4() {
        goodsInfo = new List<PCustomDataType.PGoods> ();
    }
    public static int getCode() {
        return 2564;
    }
    /// <summary>
    /// code and type are read first, then the goods list fills the goodsInfo list created by the
    /// constructor.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        type = proto_util.readUByte(msdata);
        PCustomDataType.PGoods.readLoop(msdata, goodsInfo);
    }
}

/// <summary>
/// [IN]战利品展示拥有
/// </summary>
public class ChatShowMsg_10_50 : BaseProto {
    public ushort code;
    public byte chatType;
    public ulong roleId;
    public string name;
    public uint fightPoint;
    public byte sex;
    public byte job;
    public ushort lvl;
    public byte vip;
    public uint id;
    public uint goodsId;
    public uint transLvl;
    public string customIcon;
    public byte chatBeautify;
    public ushort photoFrame;
    public ushort chatBubble;
    public byte isMuse;
    public ChatShowMsg_10_50() {
        name = string.Empty;
        customIcon = string.Empty;
    }
    public static int getCode() {
        // 2560 + 50 = 2610.
        return 2610;
    }
    /// <summary>
    /// This message has the longest fixed layout in the file. name comes after roleId, fightPoint
    /// is a uint, and id, goodsId and transLvl are three consecutive uints. It ends, like the
    /// roll-dice message, with customIcon, chatBeautify, photoFrame, chatBubble and isMuse.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        chatType = proto_util.readUByte(msdata);
        roleId = proto_util.readULong(msdata);
        name = proto_util.readString(msdata);
        fightPoint = proto_util.readUInt(msdata);
        sex = proto_util.readUByte(msdata);
        job = proto_util.readUByte(msdata);
        lvl = proto_util.readUShort(msdata);
        vip = proto_util.readUByte(msdata);
        id = proto_util.readUInt(msdata);
        goodsId = proto_util.readUInt(msdata);
        transLvl = proto_util.readUInt(msdata);
        customIcon = proto_util.readString(msdata);
        chatBeautify = proto_util.readUByte(msdata);
        photoFrame = proto_util.readUShort(msdata);
        chatBubble = proto_util.readUShort(msdata);
        isMuse = proto_util.readUByte(msdata);
    }
}

/// <summary>
/// [IN]物品查看信息队伍响应
/// </summary>
public class ChatGetShowMsg_10_51 : BaseProto {
    public ushort code;
    public List<PCustomDataType.PGoods> goodsInfo;
    public List<PCustomDataType.PEquipPos> equipList;
    /// <summary>
    /// Both lists are created here because read fills them in place.
    /// </summary>
    public ChatGetShowMsg_10_51() {
        goodsInfo = new List<PCustomDataType.PGoods> ();
        equipList = new List<PCustomDataType.PEquipPos> ();
    }
    public static int getCode() {
        return 2611;
    }
    /// <summary>
    /// The two lists are back to back. The goods loop must consume all of its entries before the
    /// PEquipPos loop begins, or the equipment list is decoded from the wrong bytes.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        PCustomDataType.PGoods.readLoop(msdata, goodsInfo);
        PCustomDataType.PEquipPos.readLoop(msdata, equipList);
    }
}

/// <summary>
/// [IN]点赞响应
/// </summary>
public class ChatPraiseMsg_10_52 : BaseProto {
    public ushort code;
    public byte type;
    public uint id;
    public static int getCode() {
        return 2612;
    }
    /// <summary>
    /// The ushort code comes first, then type and the uint id.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        type = proto_util.readUByte(msdata);
        id = proto_util.readUInt(msdata);
    }
}

/// <summary>
/// [IN]更新点赞响应
/// </summary>
public class ChatUpdatePraiseMsg_10_53 : BaseProto {
    public byte type;
    public uint id;
    public uint praise;
    public static int getCode() {
        return 2613;
    }
    /// <summary>
    /// Unlike the praise response, this update has no leading code. It starts directly with type,
    /// followed by id and the uint praise count.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        type = proto_util.readUByte(msdata);
        id = proto_util.readUInt(msdata);
        praise = proto_util.readUInt(msdata);
    }
}

/// <summary>
/// [IN]返回消息公告
/// </summary>
public class ChatNoticeInfoMsg_10_54 : BaseProto {
    public List<PCustomDataType.PMailNotice> list;
    public ChatNoticeInfoMsg_10_54() {
        list = new List<PCustomDataType.PMailNotice> ();
    }
    public static int getCode() {
        return 2614;
    }
    public void read(System.IO.MemoryStream msdata) {
        // The body is a single PMailNotice list.
        PCustomDataType.PMailNotice.readLoop(msdata, list);
    }
}

/// <summary>
/// [IN]按需请求公告内容响应
/// </summary>
public class ChatGetNoticeContentMsg_10_55 : BaseProto {
    public uint id;
    public string content;
    public ChatGetNoticeContentMsg_10_55() {
        content = string.Empty;
    }
    public static int getCode() {
        return 2615;
    }
    /// <summary>
    /// The notice id comes before its content string.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        id = proto_util.readUInt(msdata);
        content = proto_util.readString(msdata);
    }
}

/// <summary>
/// [IN]拍卖获取展示物品信息响应
/// </summary>
public class ChatGetAuctionHouseShowMsg_10_56 : BaseProto {
    /// <summary>
    /// Here code is a uint rather than the ushort used elsewhere, so it is read with readUInt.
    /// Copying the ushort read from another class would shift goodsId and the appraise list.
    /// </summary>
    public uint code;
    public uint goodsId;
    public List<PCustomDataType.PEquipAppraise> appraiseAttr;
    public ChatGetAuctionHouseShowMsg_10_56() {
        appraiseAttr = new List<PCustomDataType.PEquipAppraise> ();
    }
    public static int getCode() {
        return 2616;
    }
    /// <summary>
    /// The order is code, then goodsId, then the PEquipAppraise entries filled into the list
    /// created by the constructor.
    /// </summary>
    public void read(System.IO.MemoryStream msdata) {
        code = proto_util.readUInt(msdata);
        goodsId = proto_util.readUInt(msdata);
        PCustomDataType.PEquipAppraise.readLoop(msdata, appraiseAttr);
    }
}


}
