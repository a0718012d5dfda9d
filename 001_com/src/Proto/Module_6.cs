/*
 * Builds the outgoing messages for module 6, whose parameters are mostly task and NPC ids. Each
 * method allocates a new MemoryStream, writes 6 and its command number, appends its arguments in
 * declaration order through the proto_util writers, and returns the stream. No state is shared
 * between calls. Commands 2, 4 and 10 carry the same two-uint payload, and commands 11 and 13
 * carry the same ushort, so for those messages the command byte alone tells them apart.
 */
using System.IO;
namespace Proto
{
    public class Module_6
    {
        public static MemoryStream write_6_1 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 1);
            return ms;
        }
        /// <summary>
        /// taskId must come before npcId. Both are uint, so swapping the arguments at a call site
        /// still compiles but sends each id in the other's slot. For taskId 100 and npcId 7, the
        /// stream holds 6, then 2, then 100, then 7.
        /// </summary>
        public static MemoryStream write_6_2 (uint taskId, uint npcId)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 2);
            proto_util.writeUInt (ms, taskId);
            proto_util.writeUInt (ms, npcId);
            return ms;
        }
        public static MemoryStream write_6_3 (uint taskId)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 3);
            proto_util.writeUInt (ms, taskId);
            return ms;
        }
        public static MemoryStream write_6_4 (uint taskId, uint npcId)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 4);
            proto_util.writeUInt (ms, taskId);
            proto_util.writeUInt (ms, npcId);
            return ms;
        }
        public static MemoryStream write_6_6 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 6);
            return ms;
        }
        public static MemoryStream write_6_7 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 7);
            return ms;
        }
        /// <summary>
        /// Two single bytes follow the header, taskType first and type second.
        /// </summary>
        public static MemoryStream write_6_8 (byte taskType, byte type)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 8);
            proto_util.writeUByte (ms, taskType);
            proto_util.writeUByte (ms, type);
            return ms;
        }
        public static MemoryStream write_6_9 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 9);
            return ms;
        }
        public static MemoryStream write_6_10 (uint taskId, uint npcId)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 10);
            proto_util.writeUInt (ms, taskId);
            proto_util.writeUInt (ms, npcId);
            return ms;
        }
        /// <summary>
        /// Here the type is a ushort, unlike the byte type fields of write_6_8 and write_6_21, so
        /// it is written with a ushort write after the header.
        /// </summary>
        public static MemoryStream write_6_11 (ushort type)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 11);
            proto_util.writeUShort (ms, type);
            return ms;
        }
        public static MemoryStream write_6_13 (ushort type)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 13);
            proto_util.writeUShort (ms, type);
            return ms;
        }
        public static MemoryStream write_6_14 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 14);
            return ms;
        }
        public static MemoryStream write_6_15 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 15);
            return ms;
        }
        public static MemoryStream write_6_20 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 20);
            return ms;
        }
        /// <summary>
        /// type and n are both single bytes. A call with type 1 and n 5 writes 6, then 21, then 1,
        /// then 5, in that order.
        /// </summary>
        public static MemoryStream write_6_21 (byte type, byte n)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 21);
            proto_util.writeUByte (ms, type);
            proto_util.writeUByte (ms, n);
            return ms;
        }
        /// <summary>
        /// This is the only method in this module with a ulong field: roleId is written with
        /// writeULong before the uint taskId.
        /// </summary>
        public static MemoryStream write_6_22 (ulong roleId, uint taskId)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 22);
            proto_util.writeULong (ms, roleId);
            proto_util.writeUInt (ms, taskId);
            return ms;
        }
        /// <summary>
        /// Commands 23 and 24, like command 3, carry only a taskId after the header.
        /// </summary>
        public static MemoryStream write_6_23 (uint taskId)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 23);
            proto_util.writeUInt (ms, taskId);
            return ms;
        }
        public static MemoryStream write_6_24 (uint taskId)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 24);
            proto_util.writeUInt (ms, taskId);
            return ms;
        }
        /// <summary>
        /// This uses the same two-uint layout as command 2, but actionId sits in the second slot,
        /// so only the header byte 26 separates it.
        /// </summary>
        public static MemoryStream write_6_26 (uint taskId, uint actionId)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 26);
            proto_util.writeUInt (ms, taskId);
            proto_util.writeUInt (ms, actionId);
            return ms;
        }
        public static MemoryStream write_6_29 (uint id)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 29);
            proto_util.writeUInt (ms, id);
            return ms;
        }
        /// <summary>
        /// Header-only commands such as this one return a stream that holds just 6 and 30.
        /// </summary>
        public static MemoryStream write_6_30 ()
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 30);
            return ms;
        }
        /// <summary>
        /// Here the id is a byte, while write_6_29 sends its id as a uint, so a value above 255
        /// cannot be sent through this method.
        /// </summary>
        public static MemoryStream write_6_31 (byte id)
        {
            MemoryStream ms = new MemoryStream ();
            proto_util.writeUByte (ms, 6);
            proto_util.writeUByte (ms, 31);
            proto_util.writeUByte (ms, id);
            return ms;
        }
    }
}
