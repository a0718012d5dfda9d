/*
 * Serializes module 13 client requests into new MemoryStreams. Each static method writes the
 * module number 13 and a command number as unsigned bytes. It then writes its parameters in
 * declaration order, using the proto_util writer that matches each parameter type, so the order of
 * calls inside a method is the stream layout. List parameters go to a writeLoop helper on a
 * PCustomDataType type or on proto_util, which owns their encoding. No state is kept between
 * calls, and each stream is returned without rewinding.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto {

  /// <summary>
  /// 战斗 module 13
  /// </summary>
  public class Module_13 {

    /// <summary>
    /// 基础战斗弃用 (13, 4)
    /// </summary>
    public static MemoryStream write_13_4() {
      // This is a header-only message: the returned stream holds just 13 and 4.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 4);
      return o;
    } // function

    /// <summary>
    /// 获取技能d (13, 5)
    /// </summary>
    public static MemoryStream write_13_5(uint skillId, uint nextId) {
      // skillId is written before nextId, so swapping either the arguments or these calls changes
      // which value sits first in the stream.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 5);
      proto_util.writeUInt(o, skillId);
      proto_util.writeUInt(o, nextId);
      return o;
    } // function

    /// <summary>
    /// 使用技能 (13, 6)
    /// </summary>
    public static MemoryStream write_13_6(uint skillId) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 6);
      proto_util.writeUInt(o, skillId);
      return o;
    } // function

    /// <summary>
    /// 使用技能发送坐标 (13, 11)
    /// </summary>
    public static MemoryStream write_13_11(ulong id, byte type, uint petId, uint skillId, ushort x, ushort y, ushort angle, ushort targetX, ushort targetY, ulong milliSec) {
      // This is the largest layout here, with ten fields after the header: id, type, petId,
      // skillId, then the ushort values x, y, angle, targetX and targetY, and milliSec last. The
      // coordinates and angle are 16-bit unsigned, so callers must fit them into 0–65535 before
      // calling.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 11);
      proto_util.writeULong(o, id);
      proto_util.writeUByte(o, type);
      proto_util.writeUInt(o, petId);
      proto_util.writeUInt(o, skillId);
      proto_util.writeUShort(o, x);
      proto_util.writeUShort(o, y);
      proto_util.writeUShort(o, angle);
      proto_util.writeUShort(o, targetX);
      proto_util.writeUShort(o, targetY);
      proto_util.writeULong(o, milliSec);
      return o;
    } // function

    /// <summary>
    /// 上报玩家造成伤害 (13, 12)
    /// </summary>
    public static MemoryStream write_13_12(List<PCustomDataType.PHurt> damage) {
      // PHurt.writeLoop encodes the whole hurt list right after the header; this method adds no
      // count or check of its own.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 12);
      PCustomDataType.PHurt.writeLoop(o, damage);
      return o;
    } // function

    /// <summary>
    /// 玩家状态 (13, 14)
    /// </summary>
    public static MemoryStream write_13_14(ulong rid, uint buffId, ushort level, byte actorType, ulong actorId, uint actorPet) {
      // The field order is rid, buffId, level, actorType, actorId, actorPet. level is a ushort,
      // while actorType is a single byte.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 14);
      proto_util.writeULong(o, rid);
      proto_util.writeUInt(o, buffId);
      proto_util.writeUShort(o, level);
      proto_util.writeUByte(o, actorType);
      proto_util.writeULong(o, actorId);
      proto_util.writeUInt(o, actorPet);
      return o;
    } // function

    /// <summary>
    /// 上报技能装备伤害 (13, 15)
    /// </summary>
    public static MemoryStream write_13_15(byte type, ulong addHp) {
      // type comes before addHp, which is written with the 64-bit unsigned writer.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 15);
      proto_util.writeUByte(o, type);
      proto_util.writeULong(o, addHp);
      return o;
    } // function

    /// <summary>
    /// 客户伤害 (13, 16)
    /// </summary>
    public static MemoryStream write_13_16(uint skillId, ushort x, ushort y, ulong hp) {
      // For example, skillId 7, x 10, y 20 and hp 500 give the sequence 13, 16, 7, 10, 20, 500.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 16);
      proto_util.writeUInt(o, skillId);
      proto_util.writeUShort(o, x);
      proto_util.writeUShort(o, y);
      proto_util.writeULong(o, hp);
      return o;
    } // function

    /// <summary>
    /// 客户死亡弃用 (13, 17)
    /// </summary>
    public static MemoryStream write_13_17() {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 17);
      return o;
    } // function

    /// <summary>
    /// 充能 (13, 18)
    /// </summary>
    public static MemoryStream write_13_18(ushort mp) {
      // mp is the only payload field and is written as a ushort.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 18);
      proto_util.writeUShort(o, mp);
      return o;
    } // function

    /// <summary>
    /// 更新技能栏mp (13, 19)
    /// </summary>
    public static MemoryStream write_13_19(ulong rid, byte op, ushort mp) {
      // rid, op and mp follow the header. op is a byte, so its range is 0–255.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 19);
      proto_util.writeULong(o, rid);
      proto_util.writeUByte(o, op);
      proto_util.writeUShort(o, mp);
      return o;
    } // function

    /// <summary>
    /// 客户端buf直接复活 (13, 21)
    /// </summary>
    public static MemoryStream write_13_21() {
      // This is header only, like commands 4, 17 and 33.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 21);
      return o;
    } // function

    /// <summary>
    /// 精锻 (13, 22)
    /// </summary>
    public static MemoryStream write_13_22(uint refineId, bool autoBuyPoint) {
      // The flag goes through writeBool after refineId, and proto_util decides its encoding.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 22);
      proto_util.writeUInt(o, refineId);
      proto_util.writeBool(o, autoBuyPoint);
      return o;
    } // function

    /// <summary>
    /// 转晶 (13, 24)
    /// </summary>
    public static MemoryStream write_13_24(uint point) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 24);
      proto_util.writeUInt(o, point);
      return o;
    } // function

    /// <summary>
    /// 选择副本 (13, 26)
    /// </summary>
    public static MemoryStream write_13_26(byte num) {
      // Commands 26 and 27 share this exact layout of header plus one byte num, so only the
      // command number tells them apart.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 26);
      proto_util.writeUByte(o, num);
      return o;
    } // function

    /// <summary>
    /// 扫荡 (13, 27)
    /// </summary>
    public static MemoryStream write_13_27(byte num) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 27);
      proto_util.writeUByte(o, num);
      return o;
    } // function

    /// <summary>
    /// 怪物受伤 (13, 28)
    /// </summary>
    public static MemoryStream write_13_28(List<PCustomDataType.PMonHurt> damage) {
      // PMonHurt.writeLoop writes the monster damage entries, mirroring command 12 with a
      // different element type.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 28);
      PCustomDataType.PMonHurt.writeLoop(o, damage);
      return o;
    } // function

    /// <summary>
    /// 怪物位置 (13, 29)
    /// </summary>
    public static MemoryStream write_13_29(uint skillId, List<PCustomDataType.PPullObject> list) {
      // skillId comes before the list, so the list encoding starts after the uint written here.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 29);
      proto_util.writeUInt(o, skillId);
      PCustomDataType.PPullObject.writeLoop(o, list);
      return o;
    } // function

    /// <summary>
    /// 使用道具 (13, 31)
    /// </summary>
    public static MemoryStream write_13_31(uint goodsId, bool isAuto) {
      // goodsId comes first, then isAuto, the same uint-plus-bool shape as command 22.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 31);
      proto_util.writeUInt(o, goodsId);
      proto_util.writeBool(o, isAuto);
      return o;
    } // function

    /// <summary>
    /// 领取boss图鉴奖励 (13, 32)
    /// </summary>
    public static MemoryStream write_13_32(byte type) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 32);
      proto_util.writeUByte(o, type);
      return o;
    } // function

    /// <summary>
    /// 弃用 (13, 33)
    /// </summary>
    public static MemoryStream write_13_33() {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 33);
      return o;
    } // function

    /// <summary>
    /// 神机状态 (13, 35)
    /// </summary>
    public static MemoryStream write_13_35(List<uint> list) {
      // proto_util.writeLoopUInt handles the uint list encoding. An empty list still yields the
      // header plus whatever that helper writes for it.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 13);
      proto_util.writeUByte(o, 35);
      proto_util.writeLoopUInt(o, list);
      return o;
    } // function
  } // class
} // namespace
