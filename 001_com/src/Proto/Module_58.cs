/*
 * Produces module 58 messages, with a new MemoryStream for each call. Each stream opens with 58
 * and a command byte before any arguments.
 */
using System.IO;
namespace Proto
{
    public class Module_58
    {
        public static MemoryStream write_58_1 (uint mapid)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 58);
            proto_util.writeUByte (ms, 1);
            proto_util.writeUInt (ms, mapid);
            return ms;
        }
        public static MemoryStream write_58_4 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 58);
            proto_util.writeUByte (ms, 4);
            return ms;
        }
        public static MemoryStream write_58_7 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 58);
            proto_util.writeUByte (ms, 7);
            return ms;
        }
        /// <summary>
        /// Arguments of different widths are written in parameter order, the ushort id first and
        /// the byte type second. Swapping them would shift every later field for the reader.
        /// </summary>
        public static MemoryStream write_58_8 (ushort id, byte type)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 58);
            proto_util.writeUByte (ms, 8);
            proto_util.writeUShort (ms, id);
            proto_util.writeUByte (ms, type);
            return ms;
        }
    }
}
