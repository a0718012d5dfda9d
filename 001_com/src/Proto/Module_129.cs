/*
 * Creates request streams for module 129, one new MemoryStream per call. Each method writes 129
 * and its command number through proto_util, optionally adds one byte argument, and returns the
 * stream without rewinding it. The class keeps no state. Commands 1, 2, 4 and 6 carry only this
 * two-value header, while 3 and 5 add a single byte.
 */
using System.IO;

namespace Proto {

  /// <summary>
  /// 神机 module 129
  /// </summary>
  public class Module_129 {

    /// <summary>
    /// 神机信息 (129, 1)
    /// </summary>
    public static MemoryStream write_129_1() {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 129);
      proto_util.writeUByte(o, 1);
      return o;
    } // function

    /// <summary>
    /// 重置神机 (129, 2)
    /// </summary>
    public static MemoryStream write_129_2() {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 129);
      proto_util.writeUByte(o, 2);
      return o;
    } // function

    /// <summary>
    /// 重要点 (129, 3)
    /// </summary>
    public static MemoryStream write_129_3(byte page) {
      // page is a byte, so callers must keep it within 0–255 and narrow any wider value before the
      // call.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 129);
      proto_util.writeUByte(o, 3);
      proto_util.writeUByte(o, page);
      return o;
    } // function

    /// <summary>
    /// 所有布局信息信息 (129, 4)
    /// </summary>
    public static MemoryStream write_129_4() {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 129);
      proto_util.writeUByte(o, 4);
      return o;
    } // function

    /// <summary>
    /// 更换布局 (129, 5)
    /// </summary>
    public static MemoryStream write_129_5(byte pos) {
      // This has the same layout as command 3, with only the command number differing: the header,
      // then one byte.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 129);
      proto_util.writeUByte(o, 5);
      proto_util.writeUByte(o, pos);
      return o;
    } // function

    /// <summary>
    /// 查询当前布局 (129, 6)
    /// </summary>
    public static MemoryStream write_129_6() {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 129);
      proto_util.writeUByte(o, 6);
      return o;
    } // function
  } // class
} // namespace
