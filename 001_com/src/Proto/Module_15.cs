/*
 * Builds outgoing request messages for message group 15 as new MemoryStreams. Each stream starts
 * with the byte 15, then a subtype byte equal to the number after the underscore in the method
 * name, then the parameters in declaration order. Nothing is sent or stored here.
 */
using System;
using System.IO;

namespace Proto
{
  public class Module_15
  {

        //请求商城购买物品
    public static MemoryStream write_15_1(byte page, uint id, uint num)
    {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 1);
            // page goes first as a byte, followed by the uint id and uint num, and write_15_3
            // repeats this same tail after its roleId.
            proto_util.writeUByte(stream, page);
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, num);
            return stream;
    }
    //请求拍卖行上架物队列
    public static MemoryStream write_15_2(byte page)
    {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 2);
            proto_util.writeUByte(stream, page);
            return stream;
    }
    //请求代拍物品
    public static MemoryStream write_15_3(UInt64 roleId, byte page, uint id, uint num)
    {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 3);
            // roleId is written with writeULong and comes before the page, id and num fields that
            // write_15_1 also sends.
            proto_util.writeULong(stream, roleId);
            proto_util.writeUByte(stream, page);
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, num);
            return stream;
      }
      //12点商店刷新
      public static MemoryStream write_15_10()
      {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            // Header only, so the message is the two bytes 15, 10.
            proto_util.writeUByte(stream, 10);
            return stream;
      }
      //是否可以购买皇室商品
      public static MemoryStream write_15_11(uint goodsId)
      {
          MemoryStream stream = new MemoryStream();
          proto_util.writeUByte(stream, 15);
          proto_util.writeUByte(stream, 11);
          proto_util.writeUInt(stream, goodsId);
          return stream;
      }

  }

}
