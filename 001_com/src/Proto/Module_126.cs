using System.IO;

namespace Proto {

  /// <summary>
  /// 自动赛车 module 126
  /// </summary>
  public class Module_126 {

    /// <summary>
    /// 说明 (126, 1)
    /// </summary>
    public static MemoryStream write_126_1() {
      // Every request starts with two unsigned bytes, module code then action code; the receiver
      // routes on this pair, so the order must not change.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 126);
      // No payload follows, so this message is just the two header bytes.
      proto_util.writeUByte(o, 1);
      return o;
    } // function

    /// <summary>
    /// 撮合 (126, 2)
    /// </summary>
    public static MemoryStream write_126_2() {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 126);
      proto_util.writeUByte(o, 2);
      return o;
    } // function

    /// <summary>
    /// 开始计时 (126, 3)
    /// </summary>
    public static MemoryStream write_126_3() {
      var o = new MemoryStream();
      proto_util.writeUByte(o, 126);
      proto_util.writeUByte(o, 3);
      return o;
    } // function
  } // class
} // namespace
