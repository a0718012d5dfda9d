/*
 * Creates module 57 request streams. Every method writes the header bytes 57 and its command
 * number into a new MemoryStream, and only write_57_2 adds a payload.
 */
using System.IO;
namespace Proto
{
    public class Module_57
    {
        public static MemoryStream write_57_1 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 57);
            proto_util.writeUByte (ms, 1);
            return ms;
        }
        /// <summary>
        /// The id is written as a ushort right after the header, so for id 40 the stream holds 57,
        /// then 2, then the value 40.
        /// </summary>
        public static MemoryStream write_57_2 (ushort id)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 57);
            proto_util.writeUByte (ms, 2);
            proto_util.writeUShort (ms, id);
            return ms;
        }
        public static MemoryStream write_57_3 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 57);
            proto_util.writeUByte (ms, 3);
            return ms;
        }
        public static MemoryStream write_57_4 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 57);
            proto_util.writeUByte (ms, 4);
            return ms;
        }
    }
}
