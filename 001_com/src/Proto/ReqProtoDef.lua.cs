/*
 * Decodes gift and role messages from a binary MemoryStream into the public fields of small
 * message classes. Each class pairs a static getCode message number with a read method that takes
 * its fields off the stream in a fixed order. Scalars are read with proto_util helpers, and
 * repeated records with the readLoop helper of a PCustomDataType type. Constructors create list
 * and nested-record fields first, so read can fill them in place. Two role messages call
 * proto_util.IsChecksumValid before reading anything, and when it fails they leave their fields as
 * they were.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;


namespace Proto
{
/// <summary>
/// Carries the PSuperGift records of one message; the constructor creates the list that read then
/// fills.
/// </summary>
public class GiftSuperGiftInfoMsg_29_30 : BaseProto
{
    public System.Collections.Generic.List<PCustomDataType.PSuperGift> info; // 1 array
    public GiftSuperGiftInfoMsg_29_30(){
        info = new System.Collections.Generic.List<PCustomDataType.PSuperGift>();
    }
    /// <summary>
    /// The message number is the first class-name suffix times 256 plus the second, here 29 * 256 +
    /// 30 = 7424 + 30 = 7454. The same rule holds for every getCode in this file, for example 3 *
    /// 256 + 4 = 772 for RoleAttrMsg_3_4.
    /// </summary>
    public static int getCode() { return 7454; }
    
    public void read(MemoryStream msdata)
    {
        // The payload is a single array, so this one readLoop call is the whole decode for this
        // message.
        PCustomDataType.PSuperGift.readLoop(msdata, info); // array(item) = 
    }
}
}
namespace Proto
{
public class GiftUpdatePayActivityInfoMsg_29_15 : BaseProto
{
    public System.Collections.Generic.List<PCustomDataType.PPayActivityUpdate> info; // 1 array
    public GiftUpdatePayActivityInfoMsg_29_15(){
        info = new System.Collections.Generic.List<PCustomDataType.PPayActivityUpdate>();
    }
    /// <summary>
    /// Follows the same numbering rule: 29 * 256 + 15 = 7439.
    /// </summary>
    public static int getCode() { return 7439; }
    
    public void read(MemoryStream msdata)
    {
        // Fills the info list created by the constructor; the list is never null here.
        PCustomDataType.PPayActivityUpdate.readLoop(msdata, info); // array(item) = 
    }
}
}
namespace Proto
{
/// <summary>
/// Carries a single super gift update as four scalars and no array, unlike
/// GiftSuperGiftInfoMsg_29_30, which carries whole records.
/// </summary>
public class GiftUpdateSuperGiftInfoMsg_29_31 : BaseProto
{
    public uint id; // 1 uint
    public byte index; // 2 byte
    public byte count; // 3 byte
    public byte state; // 4 byte
    public static int getCode() { return 7455; }
    
    public void read(MemoryStream msdata)
    {
        // The reads must follow the order id, index, count, state; swapping any two would shift
        // every later field onto the wrong bytes.
        id = proto_util.readUInt(msdata); // 1 uint
        index = proto_util.readUByte(msdata); // 2 byte
        count = proto_util.readUByte(msdata); // 3 byte
        state = proto_util.readUByte(msdata); // 4 byte
    }
}
}
namespace Proto
{
public class GiftUpdateSuperGiftLimitMsg_29_33 : BaseProto
{
    public System.Collections.Generic.List<PCustomDataType.PSuperGiftLimit> data; // 1 array
    public GiftUpdateSuperGiftLimitMsg_29_33(){
        data = new System.Collections.Generic.List<PCustomDataType.PSuperGiftLimit>();
    }
    public static int getCode() { return 7457; }
    
    public void read(MemoryStream msdata)
    {
        PCustomDataType.PSuperGiftLimit.readLoop(msdata, data); // array(item) = 
    }
}
}
namespace Proto
{
public class GiftVipPayInfoMsg_29_9 : BaseProto
{
    /// <summary>
    /// A single flag byte that comes before the vipIds array on the wire.
    /// </summary>
    public byte firstPayState; // 1 byte
    public System.Collections.Generic.List<byte> vipIds; // 2 array
    public GiftVipPayInfoMsg_29_9(){
        vipIds = new System.Collections.Generic.List<byte>();
    }
    public static int getCode() { return 7433; }
    
    public void read(MemoryStream msdata)
    {
        firstPayState = proto_util.readUByte(msdata); // 1 byte
        // The array read starts right after the firstPayState byte, so that byte must be read
        // first.
        proto_util.readLoopUByte(msdata, vipIds); // array(byte) = 
    }
}
}
namespace Proto
{
public class GiftZeroBuyMsg_29_107 : BaseProto
{
    public ushort code; // 1 error code
    /// <summary>
    /// All three Zero gift action replies here start with the same two fields, code then id, read
    /// in that order.
    /// </summary>
    public ushort id; // 2 our zero id
    public static int getCode() { return 7531; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
        id = proto_util.readUShort(msdata); // 2 our zero id
    }
}
}
namespace Proto
{
public class GiftZeroGetActiveRewardMsg_29_108 : BaseProto
{
    public ushort code; // 1 error code
    public ushort id; // 2 our zero id
    public static int getCode() { return 7532; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
        id = proto_util.readUShort(msdata); // 2 our zero id
    }
}
}
namespace Proto
{
public class GiftZeroGetReturnRewardMsg_29_109 : BaseProto
{
    public ushort code; // 1 error code
    public ushort id; // 2 our zero id
    /// <summary>
    /// This field exists only in the return reward reply and is read after code and id.
    /// </summary>
    public byte day; // 3 return reward day
    public static int getCode() { return 7533; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
        id = proto_util.readUShort(msdata); // 2 our zero id
        // The day byte is read last, after the two ushort fields.
        day = proto_util.readUByte(msdata); // 3 return reward day
    }
}
}
namespace Proto
{
public class GiftZeroIconMsg_29_104 : BaseProto
{
    public bool isShow; // 1 show icon
    public static int getCode() { return 7528; }
    
    public void read(MemoryStream msdata)
    {
        // The payload is a single bool and nothing else.
        isShow = proto_util.readBool(msdata); // 1 show icon
    }
}
}
namespace Proto
{
public class GiftZeroInfoMsg_29_105 : BaseProto
{
    public ushort code; // 1 error code
    /// <summary>
    /// The constructor creates this list so that read can pass it straight to readLoop.
    /// </summary>
    public System.Collections.Generic.List<PCustomDataType.PZeroGift> giftInfo; // 2 array
    public GiftZeroInfoMsg_29_105(){
        giftInfo = new System.Collections.Generic.List<PCustomDataType.PZeroGift>();
    }
    public static int getCode() { return 7529; }
    
    public void read(MemoryStream msdata)
    {
        // read does not branch on code, so the giftInfo array is read whatever error code comes
        // first.
        code = proto_util.readUShort(msdata); // 1 error code
        PCustomDataType.PZeroGift.readLoop(msdata, giftInfo); // array(item) = 
    }
}
}
namespace Proto
{
public class GiftZeroRewardInfoMsg_29_106 : BaseProto
{
    public ushort code; // 1 error code
    public ushort id; // 2 zero our id
    public System.Collections.Generic.List<PCustomDataType.PZeroReturn> returnInfo; // 3 array
    public GiftZeroRewardInfoMsg_29_106(){
        returnInfo = new System.Collections.Generic.List<PCustomDataType.PZeroReturn>();
    }
    public static int getCode() { return 7530; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
        id = proto_util.readUShort(msdata); // 2 zero our id
        // As in GiftZeroInfoMsg_29_105, the array is read whatever the code value, directly after
        // the id.
        PCustomDataType.PZeroReturn.readLoop(msdata, returnInfo); // array(item) = 
    }
}
}
namespace Proto
{
public class RoleAttrMsg_3_4 : BaseProto
{
    public ulong id; // 1 role ID
    /// <summary>
    /// A single nested record rather than a list; the constructor must create it because read calls
    /// attr.read on it.
    /// </summary>
    public PCustomDataType.PBaseAttr attr; // 2 base attr
    public RoleAttrMsg_3_4(){
        // Without this allocation, attr.read in read would throw a NullReferenceException.
        attr = new PCustomDataType.PBaseAttr();
    }
    public static int getCode() { return 772; }
    
    public void read(MemoryStream msdata)
    {
        // If the check fails, read returns before touching id or attr, so a new instance keeps id
        // 0 and the empty PBaseAttr made by the constructor.
        if (!proto_util.IsChecksumValid(msdata)) return;
        id = proto_util.readULong(msdata); // 1 role ID
        attr.read(msdata); // 2 base attr
    }
}
}
namespace Proto
{
public class RoleAttrUpdateMsg_3_64 : BaseProto
{
    public System.Collections.Generic.List<PCustomDataType.PItem> changeList; // 1 array
    public RoleAttrUpdateMsg_3_64(){
        changeList = new System.Collections.Generic.List<PCustomDataType.PItem>();
    }
    public static int getCode() { return 832; }
    
    public void read(MemoryStream msdata)
    {
        // If the check fails, changeList is left as it was, which is empty on a new instance.
        if (!proto_util.IsChecksumValid(msdata)) return;
        PCustomDataType.PItem.readLoop(msdata, changeList); // array(item) = 
    }
}
}
namespace Proto
{
public class RoleBottleInfoMsg_3_62 : BaseProto
{
    public System.Collections.Generic.List<PCustomDataType.PBottle> list; // 1 list
    public RoleBottleInfoMsg_3_62(){
        list = new System.Collections.Generic.List<PCustomDataType.PBottle>();
    }
    public static int getCode() { return 830; }
    
    public void read(MemoryStream msdata)
    {
        // Reads the bottle records into the list created by the constructor; the payload has no
        // error code in front.
        PCustomDataType.PBottle.readLoop(msdata, list); // array(item) = 
    }
}
}
namespace Proto
{
public class RoleChangeHookRemindMsg_3_61 : BaseProto
{
    public ushort code; // 1 error code
    public bool isRemind; // 2 is remind
    public static int getCode() { return 829; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
        // Unlike the hook reward reply, this reply carries a bool after the error code.
        isRemind = proto_util.readBool(msdata); // 2 is remind
    }
}
}
namespace Proto
{
public class RoleChangeNameMsg_3_7 : BaseProto
{
    public ushort code; // 1 error code
    public ulong id; // 2 role ID
    public string newName; // 3 new name
    public RoleChangeNameMsg_3_7(){
        // Starting from string.Empty keeps newName non-null before read runs.
        newName = string.Empty;
    }
    public static int getCode() { return 775; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
        id = proto_util.readULong(msdata); // 2 role ID
        // The name is read last, after the ushort code and the ulong id.
        newName = proto_util.readString(msdata); // 3 new name
    }
}
}
namespace Proto
{
public class RoleChangePkModeMsg_3_53 : BaseProto
{
    public ushort code; // 1 error code
    public byte pkMode; // 2 pk mode
    public static int getCode() { return 821; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
        // The pk mode is a single byte read after the error code.
        pkMode = proto_util.readUByte(msdata); // 2 pk mode
    }
}
}
namespace Proto
{
public class RoleCheckChnameMsg_3_8 : BaseProto
{
    public ushort code; // 1 error code
    public static int getCode() { return 776; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
    }
}
}
namespace Proto
{
public class RoleExpBuffMsg_3_52 : BaseProto
{
    public ushort worldLvl; // 1 world lvl
    public uint addPercent; // 2 percent
    public static int getCode() { return 820; }
    
    public void read(MemoryStream msdata)
    {
        worldLvl = proto_util.readUShort(msdata); // 1 world lvl
        // The two values are read as a ushort and then a uint; reading them in the other order
        // would misread both.
        addPercent = proto_util.readUInt(msdata); // 2 percent
    }
}
}
namespace Proto
{
public class RoleExpIncMsg_3_10 : BaseProto
{
    public uint inc; // 1 exp incr
    public byte hasWorldExp; // 2 has world exp (1 yes 0 no)
    public byte type; // 3 exp type
    public uint rate; // 4 exp rate
    public static int getCode() { return 778; }
    
    public void read(MemoryStream msdata)
    {
        inc = proto_util.readUInt(msdata); // 1 exp incr
        hasWorldExp = proto_util.readUByte(msdata); // 2 has world exp (1 yes 0 no)
        type = proto_util.readUByte(msdata); // 3 exp type
        // The fields alternate uint, byte, byte, uint, and each must be read in that order.
        rate = proto_util.readUInt(msdata); // 4 exp rate
    }
}
}
namespace Proto
{
public class RoleGetOffHookRewardMsg_3_60 : BaseProto
{
    public ushort code; // 1 error code
    public static int getCode() { return 828; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
    }
}
}
namespace Proto
{
public class RoleGmZhyListMsg_3_50 : BaseProto
{
    public System.Collections.Generic.List<PCustomDataType.PGmZhy> zhyList; // 1 list
    public RoleGmZhyListMsg_3_50(){
        zhyList = new System.Collections.Generic.List<PCustomDataType.PGmZhy>();
    }
    public static int getCode() { return 818; }
    
    public void read(MemoryStream msdata)
    {
        // The payload is only this list, with no error code in front.
        PCustomDataType.PGmZhy.readLoop(msdata, zhyList); // array(item) = 
    }
}
}
namespace Proto
{
public class RoleGoldBuyMsg_3_43 : BaseProto
{
    public ushort code; // 1 error code
    public System.Collections.Generic.List<PCustomDataType.PKeyValue> critList; // 2 exchange crit info
    public RoleGoldBuyMsg_3_43(){
        critList = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
    }
    public static int getCode() { return 811; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
        // The crit records follow the error code directly and are read whatever its value.
        PCustomDataType.PKeyValue.readLoop(msdata, critList); // array(item) = 
    }
}
}
namespace Proto
{
public class RoleHpMpChangeMsg_3_6 : BaseProto
{
    public static int getCode() { return 774; }
    
    /// <summary>
    /// This message has no fields, so read consumes nothing from the stream and an instance carries
    /// only its message number.
    /// </summary>
    public void read(MemoryStream msdata)
    {
    }
}
}
namespace Proto
{
public class RoleInfoMsg_3_1 : BaseProto
{
    public PCustomDataType.PRoleAttr role; // 1 role info
    public RoleInfoMsg_3_1(){
        // role is a single record here; the constructor creates it because read calls role.read on
        // it.
        role = new PCustomDataType.PRoleAttr();
    }
    public static int getCode() { return 769; }
    
    public void read(MemoryStream msdata)
    {
        // The whole payload is one PRoleAttr record, read in place into the object created by the
        // constructor.
        role.read(msdata); // 1 role info
    }
}
}
namespace Proto
{
public class RoleInfoOtherMsg_3_3 : BaseProto
{
    public ushort code; // 1 error code
    public System.Collections.Generic.List<PCustomDataType.PRoleAttr> role; // 2 role info
    public System.Collections.Generic.List<PCustomDataType.PGoods> goodsList; // 3 goods list
    public System.Collections.Generic.List<PCustomDataType.PEquipPos> equipList; // 4 equip list for refine
    /// <summary>
    /// The constructor creates all three lists so read can pass them to readLoop without null
    /// checks.
    /// </summary>
    public RoleInfoOtherMsg_3_3(){
        role = new System.Collections.Generic.List<PCustomDataType.PRoleAttr>();
        goodsList = new System.Collections.Generic.List<PCustomDataType.PGoods>();
        equipList = new System.Collections.Generic.List<PCustomDataType.PEquipPos>();
    }
    public static int getCode() { return 771; }
    
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata); // 1 error code
        // Here role is a list of PRoleAttr, unlike RoleInfoMsg_3_1, where it is a single record.
        PCustomDataType.PRoleAttr.readLoop(msdata, role); // array(item) = 
        PCustomDataType.PGoods.readLoop(msdata, goodsList); // array(item) = 
        // The three arrays follow each other with no separator, so they must be read in the order
        // role, goodsList, equipList.
        PCustomDataType.PEquipPos.readLoop(msdata, equipList); // array(item) = 
    }
}
}
