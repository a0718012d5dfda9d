/*
 * Encodes module 59 commands. Each method returns its own MemoryStream holding 59 and a command
 * byte. Two of the seven commands also append a payload in parameter order.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
    public class Module_59
    {
        public static MemoryStream write_59_1 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 59);
            proto_util.writeUByte (ms, 1);
            return ms;
        }
        /// <summary>
        /// The page is written as one unsigned byte, so write_59_2(0) still writes a page value of
        /// zero rather than leaving the field out.
        /// </summary>
        public static MemoryStream write_59_2 (byte page)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 59);
            proto_util.writeUByte (ms, 2);
            proto_util.writeUByte (ms, page);
            return ms;
        }
        public static MemoryStream write_59_3 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 59);
            proto_util.writeUByte (ms, 3);
            return ms;
        }
        public static MemoryStream write_59_4 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 59);
            proto_util.writeUByte (ms, 4);
            return ms;
        }
        public static MemoryStream write_59_10 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 59);
            proto_util.writeUByte (ms, 10);
            return ms;
        }
        public static MemoryStream write_59_11 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 59);
            proto_util.writeUByte (ms, 11);
            return ms;
        }
        /// <summary>
        /// An empty list is still passed to writeLoopUShort, so the header is always written even
        /// when there are no ids. How an empty list is encoded is left to that helper.
        /// </summary>
        public static MemoryStream write_59_12 (List<ushort> id)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 59);
            proto_util.writeUByte (ms, 12);
            proto_util.writeLoopUShort (ms, id);
            return ms;
        }
    }
}
