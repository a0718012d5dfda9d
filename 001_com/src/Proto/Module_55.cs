/*
 * Builds outgoing messages for module 55. Each static method creates a new MemoryStream, writes
 * the module number 55 and then its own command byte through proto_util, appends any arguments in
 * parameter order, and returns the stream. No state is shared between calls, so the methods can be
 * called in any order and each returned stream is independent of the others.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
    public class Module_55
    {
        public static MemoryStream write_55_4 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 4);
            return ms;
        }
        public static MemoryStream write_55_5 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 5);
            return ms;
        }
        /// <summary>
        /// The page is written as one unsigned byte right after the header, so a call with page 3
        /// writes 55, then 6, then 3. A page above 255 cannot be passed through this method.
        /// </summary>
        public static MemoryStream write_55_6 (byte page)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, page);
            return ms;
        }
        public static MemoryStream write_55_7 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 7);
            return ms;
        }
        /// <summary>
        /// The whole list is handed to proto_util.writeLoopUShort after the two header bytes. Any
        /// count or length prefix for the ids therefore comes from that helper, not from this
        /// method.
        /// </summary>
        public static MemoryStream write_55_10 (List<ushort> id)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 10);
            proto_util.writeLoopUShort (ms, id);
            return ms;
        }
        public static MemoryStream write_55_11 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 11);
            return ms;
        }
        public static MemoryStream write_55_12 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 12);
            return ms;
        }
        public static MemoryStream write_55_13 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 13);
            return ms;
        }
        public static MemoryStream write_55_14 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 14);
            return ms;
        }
        public static MemoryStream write_55_16 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 55);
            proto_util.writeUByte (ms, 16);
            return ms;
        }
    }
}
