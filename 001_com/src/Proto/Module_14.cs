/*
 * Builds outgoing request messages for message group 14 as in-memory byte streams. Each static
 * method creates a new MemoryStream and writes the group byte 14. It then writes a second byte
 * equal to the number after the underscore in its name, followed by its parameters in declaration
 * order, using proto_util's writers or a data type's writeLoop. The stream is returned without
 * being sent. No state is kept between calls, so methods may be called in any order; the receiver
 * depends only on the order and encoding of the fields written.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Proto
{

  /// <summary>
  /// Has no fields, and the caller owns each returned stream and decides when to read, send or
  /// dispose it. Two methods with the same parameter types, such as write_14_21 and write_14_22,
  /// can differ only in their second header byte, so picking the wrong method sends a different
  /// request without any compile-time error.
  /// </summary>
  public class Module_14
  {
    //洗天赋
    public static MemoryStream write_14_1(byte pos, byte n, bool isAutoBuy)
    {
        // A new stream per call keeps one message's bytes apart from every other message's.
        MemoryStream stream = new MemoryStream();
        // The group byte comes first in every message here, so the receiver can route on it before
        // reading anything else.
        proto_util.writeUByte(stream, 14);
        // Subtype 1 follows, and the two header bytes together select how the rest of the bytes
        // are read, so they must match the payload layout below.
        proto_util.writeUByte(stream, 1);
        proto_util.writeUByte(stream, pos);
        proto_util.writeUByte(stream, n);
        // isAutoBuy goes through writeBool here, while write_14_6 and write_14_40 carry a similar
        // flag as a raw byte through writeUByte, so the two encodings are not interchangeable.
        proto_util.writeBool(stream, isAutoBuy);
        return stream;
    }
    //保存天赋
    public static MemoryStream write_14_2(byte pos)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 2);
        // Worked example: write_14_2(5) yields the three bytes 14, 2, 5, since all three fields
        // use writeUByte.
        proto_util.writeUByte(stream, pos);
        return stream;
    }
    //一键洗天赋
    public static MemoryStream write_14_3(byte pos, bool isAutoBuy, bool useBlessStone)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 3);
        proto_util.writeUByte(stream, pos);
        // The two bool flags sit next to each other with the same type, so swapping isAutoBuy and
        // useBlessStone at a call site compiles but sends the opposite request.
        proto_util.writeBool(stream, isAutoBuy);
        proto_util.writeBool(stream, useBlessStone);
        return stream;
    }
    //请求强化信息
    public static MemoryStream write_14_4(uint prevId, uint nextId)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 4);
        // prevId is written before nextId, and because both are uint only this sequence fixes
        // their order.
        proto_util.writeUInt(stream, prevId);
        proto_util.writeUInt(stream, nextId);
        return stream;
    }
    //一键查看
    public static MemoryStream write_14_5(List<PCustomDataType.PKeyValue> list)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 5);
        // The list's encoding, including how its length or end is marked, is left entirely to
        // PKeyValue.writeLoop.
        PCustomDataType.PKeyValue.writeLoop(stream, list);
        return stream;
    }
    //一键自动购买
    public static MemoryStream write_14_6(byte pos, byte isAutoBuy)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 6);
        proto_util.writeUByte(stream, pos);
        // isAutoBuy is a byte here and is written unchanged, so any value from 0 to 255 reaches
        // the receiver; this method does no range check.
        proto_util.writeUByte(stream, isAutoBuy);
        return stream;
    }
    //镶嵌
    public static MemoryStream write_14_7(uint id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 7);
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //卸载
    public static MemoryStream write_14_8(uint id, byte repos)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 8);
        proto_util.writeUInt(stream, id);
        // repos follows the item id, the reverse of write_14_32, which puts repos first.
        proto_util.writeUByte(stream, repos);
        return stream;
    }
    //一键镶嵌
    public static MemoryStream write_14_9(uint goodsId)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 9);
        proto_util.writeUInt(stream, goodsId);
        return stream;
    }
    //激活打造孔
    public static MemoryStream write_14_10(byte pos, byte slot)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 10);
        proto_util.writeUByte(stream, pos);
        // pos and slot are both bytes, so the parameter type limits each to 0 through 255.
        proto_util.writeUByte(stream, slot);
        return stream;
    }
    //打造
    public static MemoryStream write_14_11(byte pos, byte slot, bool isautobuy, List<UInt32> locks)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 11);
        proto_util.writeUByte(stream, pos);
        proto_util.writeUByte(stream, slot);
        proto_util.writeBool(stream, isautobuy);
        // locks goes last, after the fixed-size fields, through writeLoopUInt, so the receiver
        // reads pos, slot and the flag before reaching the list.
        proto_util.writeLoopUInt(stream, locks);
        return stream;
    }
    //更换词条，当前不能使用
    public static MemoryStream write_14_12(byte pos, byte slot)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 12);
        proto_util.writeUByte(stream, pos);
        // Same payload layout as write_14_10; only the subtype byte 12 tells the two requests
        // apart.
        proto_util.writeUByte(stream, slot);
        return stream;
    }
    //请求领悟
    public static MemoryStream write_14_13(uint id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 13);
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //进行领悟
    public static MemoryStream write_14_14(uint id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        // Here the subtype is also 14, so the header is the two bytes 14, 14.
        proto_util.writeUByte(stream, 14);
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //领悟的备份发送
    public static MemoryStream write_14_15(uint id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 15);
        // write_14_13, write_14_14 and write_14_15 share the same payload of one uint id and
        // differ only in their subtype byte.
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //领悟的属性永久萨姆橙装化
    public static MemoryStream write_14_16(uint id, byte pos)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 16);
        // Unlike pos-first methods such as write_14_10, this method and write_14_17 write the uint
        // id before the pos byte.
        proto_util.writeUInt(stream, id);
        proto_util.writeUByte(stream, pos);
        return stream;
    }
    //神器属性橙装化
    public static MemoryStream write_14_17(uint id, byte pos)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 17);
        proto_util.writeUInt(stream, id);
        proto_util.writeUByte(stream, pos);
        return stream;
    }
    //分解
    public static MemoryStream write_14_18()
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        // No payload follows, so the message is only the two header bytes 14, 18.
        proto_util.writeUByte(stream, 18);
        return stream;
    }
    //神器重铸
    public static MemoryStream write_14_19(uint equipId1, uint equipId2, byte attrEquip)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 19);
        proto_util.writeUInt(stream, equipId1);
        proto_util.writeUInt(stream, equipId2);
        // attrEquip comes after both equipment ids, so the receiver reads two uints before this
        // byte.
        proto_util.writeUByte(stream, attrEquip);
        return stream;
    }
    //装备重铸
    public static MemoryStream write_14_20(byte repos, uint equipId, bool isAutoBuy, byte time)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 20);
        proto_util.writeUByte(stream, repos);
        proto_util.writeUInt(stream, equipId);
        proto_util.writeBool(stream, isAutoBuy);
        // Order is repos, equipId, isAutoBuy, time; the flag uses writeBool while time is a plain
        // byte.
        proto_util.writeUByte(stream, time);
        return stream;
    }
    //请求镶嵌更换宝石
    public static MemoryStream write_14_21(uint id, uint stoneid)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 21);
        proto_util.writeUInt(stream, id);
        proto_util.writeUInt(stream, stoneid);
        return stream;
    }
    //镶嵌更换宝石
    public static MemoryStream write_14_22(uint id, uint stoneid)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 22);
        proto_util.writeUInt(stream, id);
        // Identical layout to write_14_21, with the subtype 22 rather than 21 as the only
        // difference on the wire.
        proto_util.writeUInt(stream, stoneid);
        return stream;
    }
    //宝石进阶
    public static MemoryStream write_14_23(uint id, uint stoneid, uint upgradeid)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 23);
        proto_util.writeUInt(stream, id);
        proto_util.writeUInt(stream, stoneid);
        // Three uints in a row (id, stoneid, upgradeid) share one type, so the compiler does not
        // check argument order at call sites.
        proto_util.writeUInt(stream, upgradeid);
        return stream;
    }
    //宝石升级
    public static MemoryStream write_14_24(uint id, byte opt, List<PCustomDataType.POneKeyGemUpgrade> gemList)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 24);
        proto_util.writeUInt(stream, id);
        // opt is written before the list so it sits at a fixed place just after the id, whatever
        // the list's length.
        proto_util.writeUByte(stream, opt);
        PCustomDataType.POneKeyGemUpgrade.writeLoop(stream, gemList);
        return stream;
    }
    //请求一键转换新宝石
    public static MemoryStream write_14_30(uint id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 30);
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //一键更换新宝石
    public static MemoryStream write_14_31(List<PCustomDataType.POneKeyGemUpgrade> list)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 31);
        // Only the list follows the header here, whereas write_14_24 uses the same list writer
        // with id and opt before it.
        PCustomDataType.POneKeyGemUpgrade.writeLoop(stream, list);
        return stream;
    }
    //宝石继承铁匠铺
    public static MemoryStream write_14_32(byte repos, uint id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 32);
        proto_util.writeUByte(stream, repos);
        // write_14_36 writes this exact layout of repos then id, under subtype 36.
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //一件宝石继承  
    public static MemoryStream write_14_33()
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 33);
        return stream;
    }
    //单颗装备学习神器训练
    public static MemoryStream write_14_34(byte repos, uint id, byte index)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 34);
        proto_util.writeUByte(stream, repos);
        proto_util.writeUInt(stream, id);
        // index is the last byte, after repos and the uint id.
        proto_util.writeUByte(stream, index);
        return stream;
    }
    //一键学习神器训练
    public static MemoryStream write_14_35()
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        // write_14_33, write_14_35, write_14_44 and write_14_45 all send the header alone with no
        // fields.
        proto_util.writeUByte(stream, 35);
        return stream;
    }
    //宝石继承铁匠铺
    public static MemoryStream write_14_36(byte repos, uint id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 36);
        proto_util.writeUByte(stream, repos);
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //请求镶嵌更换宝石(镶嵌新模型，页签)
    public static MemoryStream write_14_40(UInt32 id, UInt32 stoneid, byte isAutoBuy)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 40);
        proto_util.writeUInt(stream, id);
        proto_util.writeUInt(stream, stoneid);
        // The flag is a byte written by writeUByte, matching write_14_43 and write_14_48 but not
        // write_14_51, which uses writeBool.
        proto_util.writeUByte(stream, isAutoBuy);
        return stream;
    }
    //请求一键升级宝石(镶嵌新模型，页签)
    public static MemoryStream write_14_43(byte repos, UInt32 id, byte isAutoBuy)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 43);
        proto_util.writeUByte(stream, repos);
        proto_util.writeUInt(stream, id);
        proto_util.writeUByte(stream, isAutoBuy);
        return stream;
    }
    //请求一件宝石继承(镶嵌新模型，页签)
    public static MemoryStream write_14_44()
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 44);
        return stream;
    }
    //请求一键训练(镶嵌新模型，页签)
    public static MemoryStream write_14_45()
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 45);
        return stream;
    }
    //请求查看一键镶嵌属性(镶嵌新模型，页签)
    public static MemoryStream write_14_46(byte pos)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 46);
        proto_util.writeUByte(stream, pos);
        return stream;
    }
    //请求一键镶嵌(镶嵌新模型，页签)
    public static MemoryStream write_14_47(List<PCustomDataType.PKeyValue> equipList, byte no)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 47);
        PCustomDataType.PKeyValue.writeLoop(stream, equipList);
        // no comes after the variable-length list, so the receiver can find it only if
        // PKeyValue.writeLoop's encoding marks where the list ends.
        proto_util.writeUByte(stream, no);
        return stream;
    }
    //战斗力排序请求宝石继承(镶嵌新模型，页签)
    public static MemoryStream write_14_48(byte repos, UInt32 id, byte isAutoBuy)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 48);
        proto_util.writeUByte(stream, repos);
        proto_util.writeUInt(stream, id);
        proto_util.writeUByte(stream, isAutoBuy);
        return stream;
    }
    //战斗力排序请求训练(镶嵌新模型，页签)
    public static MemoryStream write_14_49(byte repos, UInt32 id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 49);
        proto_util.writeUByte(stream, repos);
        // write_14_49 and write_14_50 share the layout of repos then uint id, and write_14_48 adds
        // a trailing flag byte to it.
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //战斗力排序请求升级宝石(镶嵌新模型，页签)
    public static MemoryStream write_14_50(byte repos, UInt32 id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 50);
        proto_util.writeUByte(stream, repos);
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //镶嵌更换宝石(镶嵌新模型，页签)
    public static MemoryStream write_14_51(UInt32 id, bool isAutoBuy)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 51);
        proto_util.writeUInt(stream, id);
        proto_util.writeBool(stream, isAutoBuy);
        return stream;
    }
    //自动镶嵌装备
    public static MemoryStream write_14_52(bool isOn, byte pos, UInt32 id)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 52);
        // isOn is written first here and in write_14_53, ahead of pos.
        proto_util.writeBool(stream, isOn);
        proto_util.writeUByte(stream, pos);
        proto_util.writeUInt(stream, id);
        return stream;
    }
    //自动镶嵌部位
    public static MemoryStream write_14_53(bool isOn, byte pos)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 53);
        proto_util.writeBool(stream, isOn);
        proto_util.writeUByte(stream, pos);
        return stream;
    }
    //单个部位的宝石,根据需求发送
    public static MemoryStream write_14_54(byte pos, List<UInt32> list)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 54);
        proto_util.writeUByte(stream, pos);
        // The uint list follows pos, and writeLoopUInt decides how its length is encoded.
        proto_util.writeLoopUInt(stream, list);
        return stream;
    }
    //上锁或者解锁
    public static MemoryStream write_14_55(uint id, bool isLock)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 55);
        proto_util.writeUInt(stream, id);
        // isLock follows the id and is encoded by writeBool, the same writer used for the other
        // bool fields in this class.
        proto_util.writeBool(stream, isLock);
        return stream;
    }
    //替换品质
    public static MemoryStream write_14_56(byte pos, uint id, byte shape)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 56);
        proto_util.writeUByte(stream, pos);
        proto_util.writeUInt(stream, id);
        // shape is the last byte, after pos and id.
        proto_util.writeUByte(stream, shape);
        return stream;
    }
    //打造，装备替换颜色
    public static MemoryStream write_14_57(uint id, byte pos,bool isAutoBuy,byte color)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 57);
        proto_util.writeUInt(stream, id);
        proto_util.writeUByte(stream, pos);
        proto_util.writeBool(stream, isAutoBuy);
        // color is the only field write_14_57 adds beyond write_14_58's id, pos, isAutoBuy layout,
        // and it goes last.
        proto_util.writeUByte(stream, color);
        return stream;
    }
    //打造，装备替换颜色
    public static MemoryStream write_14_58(uint id, byte pos, bool isAutoBuy)
    {
        MemoryStream stream = new MemoryStream();
        proto_util.writeUByte(stream, 14);
        proto_util.writeUByte(stream, 58);
        proto_util.writeUInt(stream, id);
        proto_util.writeUByte(stream, pos);
        // The payload is write_14_57's prefix without the trailing color byte, so the receiver
        // tells them apart by subtype 58.
        proto_util.writeBool(stream, isAutoBuy);
        return stream;
    }
    
  
  }

}
