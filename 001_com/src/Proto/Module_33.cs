/*
 * Builds group 33 messages. Each method writes 33 and its sub-number as bytes into a fresh
 * MemoryStream, then appends its parameters in declaration order and returns the stream.
 * Sub-numbers 1, 3 and 7 send only the header.
 */
using System.IO;

namespace Proto
{
    public class Module_33
    {
        static public MemoryStream write_33_1()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 33);
            proto_util.writeUByte(ms, 1);
            return ms;
        }


        /// <summary>
        /// type and drawType follow the header as one byte each, in that order.
        /// </summary>
        static public MemoryStream write_33_2(byte type, byte drawType)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 33);
            proto_util.writeUByte(ms, 2);
            proto_util.writeUByte(ms, type);
            proto_util.writeUByte(ms, drawType);
            return ms;
        }


        static public MemoryStream write_33_3()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 33);
            proto_util.writeUByte(ms, 3);
            return ms;
        }


        /// <summary>
        /// id goes out as a uint, followed by singleDraw as a bool.
        /// </summary>
        static public MemoryStream write_33_4(uint id, bool singleDraw)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 33);
            proto_util.writeUByte(ms, 4);
            proto_util.writeUInt(ms, id);
            proto_util.writeBool(ms, singleDraw);
            return ms;
        }


        static public MemoryStream write_33_7()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 33);
            proto_util.writeUByte(ms, 7);
            return ms;
        }


        /// <summary>
        /// The id here is a ushort, narrower than the uint ids used elsewhere in this class, and
        /// the uint goodsId follows it.
        /// </summary>
        static public MemoryStream write_33_8(ushort id, uint goodsId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 33);
            proto_util.writeUByte(ms, 8);
            proto_util.writeUShort(ms, id);
            proto_util.writeUInt(ms, goodsId);
            return ms;
        }
    }
}
