/*
 * Builds outgoing messages for module 128 as new in-memory streams. Each static method writes the
 * module number 128, then its command number, then its byte arguments in parameter order. The
 * class keeps no state, so the methods can be called in any order.
 */
using System.IO;

namespace Proto {

  /// <summary>
  /// 养成系统 module 128
  /// </summary>
  public class Module_128 {

    /// <summary>
    /// 养成排行 (128, 1)
    /// </summary>
    public static MemoryStream write_128_1() {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 128);
      proto_util.writeUByte(o, 1);
      return o;
    } // function

    /// <summary>
    /// 升级 (128, 2)
    /// </summary>
    public static MemoryStream write_128_2(byte lvl) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 128);
      proto_util.writeUByte(o, 2);
      proto_util.writeUByte(o, lvl);
      return o;
    } // function

    /// <summary>
    /// 升阶 (128, 3)
    /// </summary>
    public static MemoryStream write_128_3(byte lvl, byte type) {
      // The layout is 128, 3, lvl, type. For example, lvl 4 and type 1 produce the values 128, 3,
      // 4, 1 in that order.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 128);
      proto_util.writeUByte(o, 3);
      proto_util.writeUByte(o, lvl);
      proto_util.writeUByte(o, type);
      return o;
    } // function

    /// <summary>
    /// 阶级 (128, 5)
    /// </summary>
    public static MemoryStream write_128_5(byte lvl) {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 128);
      proto_util.writeUByte(o, 5);
      proto_util.writeUByte(o, lvl);
      return o;
    } // function
  } // class
} // namespace
