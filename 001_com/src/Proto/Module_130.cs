/*
 * Builds module 130 request streams. Each method opens a new MemoryStream, writes 130 and a
 * command number, then writes its arguments in parameter order through proto_util, and returns the
 * stream without rewinding it. Several commands reuse one layout: 4 and 7 both carry fsLvl as a
 * uint and then pos as a byte, and 6 is that same pair followed by a uint id. Only the command
 * number tells 4 apart from 7.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto {

  /// <summary>
  /// 世界boss module 130
  /// </summary>
  public class Module_130 {

    /// <summary>
    /// 清空某些id (130, 3)
    /// </summary>
    public static MemoryStream write_130_3(List<uint> list) {
      // The id list goes straight to writeLoopUInt, which decides its encoding.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 130);
      proto_util.writeUByte(o, 3);
      proto_util.writeLoopUInt(o, list);
      return o;
    } // function

    /// <summary>
    /// 搜索怪物 (130, 4)
    /// </summary>
    public static MemoryStream write_130_4(uint fsLvl, byte pos) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 130);
      proto_util.writeUByte(o, 4);
      proto_util.writeUInt(o, fsLvl);
      proto_util.writeUByte(o, pos);
      return o;
    } // function

    /// <summary>
    /// 获取锁定怪物信息 (130, 5)
    /// </summary>
    public static MemoryStream write_130_5(uint goodsId) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 130);
      proto_util.writeUByte(o, 5);
      proto_util.writeUInt(o, goodsId);
      return o;
    } // function

    /// <summary>
    /// 攻击 (130, 6)
    /// </summary>
    public static MemoryStream write_130_6(uint fsLvl, byte pos, uint id) {
      // For example, fsLvl 3, pos 2 and id 900 yield 130, 6, 3, 2, 900.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 130);
      proto_util.writeUByte(o, 6);
      proto_util.writeUInt(o, fsLvl);
      proto_util.writeUByte(o, pos);
      proto_util.writeUInt(o, id);
      return o;
    } // function

    /// <summary>
    /// 战斗失败 (130, 7)
    /// </summary>
    public static MemoryStream write_130_7(uint fsLvl, byte pos) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 130);
      proto_util.writeUByte(o, 7);
      proto_util.writeUInt(o, fsLvl);
      proto_util.writeUByte(o, pos);
      return o;
    } // function

    /// <summary>
    /// 怪物信息 (130, 8)
    /// </summary>
    public static MemoryStream write_130_8() {
      // This is header only: no arguments follow 130 and 8.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 130);
      proto_util.writeUByte(o, 8);
      return o;
    } // function

    /// <summary>
    /// 怪物图鉴 (130, 9)
    /// </summary>
    public static MemoryStream write_130_9(uint id, uint type) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 130);
      proto_util.writeUByte(o, 9);
      proto_util.writeUInt(o, id);
      proto_util.writeUInt(o, type);
      return o;
    } // function

    /// <summary>
    /// 领取搜索地点奖励 (130, 10)
    /// </summary>
    public static MemoryStream write_130_10(byte fsLvl) {
      // Here fsLvl is a byte, not the uint used by commands 4, 6 and 7. Only 0–255 can be passed,
      // and it takes the width that writeUByte writes.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 130);
      proto_util.writeUByte(o, 10);
      proto_util.writeUByte(o, fsLvl);
      return o;
    } // function
  } // class
} // namespace
