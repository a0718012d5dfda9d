using System.IO;

namespace Proto {

  /// <summary>
  /// 禁地 module 127
  /// </summary>
  public class Module_127 {

    /// <summary>
    /// 传送 (127, 1)
    /// </summary>
    public static MemoryStream write_127_1(byte layer) {
      // The layer is one unsigned byte, so only layers 0 to 255 can be sent.
      var o = new MemoryStream();
      proto_util.writeUByte(o, 127);
      proto_util.writeUByte(o, 1);
      proto_util.writeUByte(o, layer);
      return o;
    } // function
  } // class
} // namespace
