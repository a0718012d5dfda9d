/*
 * Builds outgoing messages for group 31 as byte streams. Every method creates a new MemoryStream
 * and writes two unsigned bytes through proto_util: first the group number 31, then its own
 * sub-number. It then appends its parameters in the order they are declared and returns the stream
 * to the caller. The class keeps no state between calls, so the methods can be called in any
 * order, and each returned stream is the caller's alone. Methods without parameters produce only
 * the two header bytes.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Every member is static and the class has no fields. The number at the end of each method
    /// name is the sub-number that method writes second.
    /// </summary>
    public class Module_31
    {
        /// <summary>
        /// Layout: header 31, 1; then the name string; then the icon as a uint. For example,
        /// write_31_1("x", 5) writes 31, 1, the string "x" in proto_util's string form, then 5 as a
        /// uint.
        /// </summary>
        static public MemoryStream write_31_1(string name, uint icon)
        {
            MemoryStream ms = new MemoryStream();
            // The group byte is the same 31 in every method of this class. The sub-number written
            // next is the only thing that tells apart messages with the same payload shape.
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 1);
            // The variable-length string is written before the fixed-width icon, so the icon
            // starts wherever the string's encoding ends. Swapping these two calls would change
            // the byte layout.
            proto_util.writeString(ms, name);
            proto_util.writeUInt(ms, icon);
            // The stream's position is not reset before returning, so any rewinding or buffer
            // extraction is left to the caller.
            return ms;
        }


        /// <summary>
        /// This is a header-only message: just 31 and 2 with no payload. Sub-numbers 4, 12, 14, 21
        /// and others follow the same pattern.
        /// </summary>
        static public MemoryStream write_31_2()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 2);
            return ms;
        }


        /// <summary>
        /// Layout: operation as one byte, then roleId as a 64-bit unsigned value, then other as one
        /// byte. The two single-byte fields sit on either side of the wide id, so reordering the
        /// parameters changes where each value lands.
        /// </summary>
        static public MemoryStream write_31_3(byte operation, ulong roleId, byte other)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 3);
            proto_util.writeUByte(ms, operation);
            proto_util.writeULong(ms, roleId);
            proto_util.writeUByte(ms, other);
            return ms;
        }


        static public MemoryStream write_31_4()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 4);
            return ms;
        }


        static public MemoryStream write_31_5(string announcement)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 5);
            proto_util.writeString(ms, announcement);
            return ms;
        }


        /// <summary>
        /// The payload is a single uint guildId. Sub-numbers 11 and 20 carry the same shape, so
        /// only the second header byte separates the three.
        /// </summary>
        static public MemoryStream write_31_6(uint guildId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 6);
            proto_util.writeUInt(ms, guildId);
            return ms;
        }


        /// <summary>
        /// guildId comes first as a uint, then page as one byte. A page above 255 cannot be
        /// expressed here.
        /// </summary>
        static public MemoryStream write_31_7(uint guildId, byte page)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 7);
            proto_util.writeUInt(ms, guildId);
            proto_util.writeUByte(ms, page);
            return ms;
        }


        /// <summary>
        /// Unlike write_31_7 and write_31_15, the page here is a ushort rather than a byte. The
        /// mask bool follows it, giving header, two-byte-wide page, then the bool.
        /// </summary>
        static public MemoryStream write_31_8(ushort page, bool mask)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 8);
            proto_util.writeUShort(ms, page);
            proto_util.writeBool(ms, mask);
            return ms;
        }


        /// <summary>
        /// The guildName string is the entire payload. write_31_10 has the same layout with
        /// ownerName and differs only in the sub-number 10.
        /// </summary>
        static public MemoryStream write_31_9(string guildName)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 9);
            proto_util.writeString(ms, guildName);
            return ms;
        }


        static public MemoryStream write_31_10(string ownerName)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 10);
            proto_util.writeString(ms, ownerName);
            return ms;
        }


        static public MemoryStream write_31_11(uint guildId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 11);
            proto_util.writeUInt(ms, guildId);
            return ms;
        }


        static public MemoryStream write_31_12()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 12);
            return ms;
        }


        /// <summary>
        /// roleId is written as a 64-bit value, followed by result as a bool.
        /// </summary>
        static public MemoryStream write_31_13(ulong roleId, bool result)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 13);
            proto_util.writeULong(ms, roleId);
            proto_util.writeBool(ms, result);
            return ms;
        }


        static public MemoryStream write_31_14()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 14);
            return ms;
        }


        static public MemoryStream write_31_15(byte page)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 15);
            proto_util.writeUByte(ms, page);
            return ms;
        }


        /// <summary>
        /// autoAcceptStudent is written as a byte, not through writeBool, so any value from 0 to
        /// 255 is sent unchanged after lvlLimit.
        /// </summary>
        static public MemoryStream write_31_17(byte lvlLimit, byte autoAcceptStudent)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 17);
            proto_util.writeUByte(ms, lvlLimit);
            proto_util.writeUByte(ms, autoAcceptStudent);
            return ms;
        }


        static public MemoryStream write_31_20(uint guildId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 20);
            proto_util.writeUInt(ms, guildId);
            return ms;
        }


        static public MemoryStream write_31_21()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 21);
            return ms;
        }


        static public MemoryStream write_31_22()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 22);
            return ms;
        }


        static public MemoryStream write_31_27()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 27);
            return ms;
        }


        /// <summary>
        /// The payload is the single seqId byte. write_31_29 is identical except for the sub-number
        /// 29.
        /// </summary>
        static public MemoryStream write_31_28(byte seqId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 28);
            proto_util.writeUByte(ms, seqId);
            return ms;
        }


        static public MemoryStream write_31_29(byte seqId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 29);
            proto_util.writeUByte(ms, seqId);
            return ms;
        }


        static public MemoryStream write_31_30()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 30);
            return ms;
        }


        static public MemoryStream write_31_36()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 36);
            return ms;
        }


        /// <summary>
        /// skillId is the only payload field and is written as a uint.
        /// </summary>
        static public MemoryStream write_31_37(uint skillId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 37);
            proto_util.writeUInt(ms, skillId);
            return ms;
        }


        static public MemoryStream write_31_38()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 38);
            return ms;
        }


        static public MemoryStream write_31_39()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 39);
            return ms;
        }


        static public MemoryStream write_31_40(byte type)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 40);
            proto_util.writeUByte(ms, type);
            return ms;
        }


        /// <summary>
        /// The content string is the entire payload, written after header 31, 41.
        /// </summary>
        static public MemoryStream write_31_41(string content)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 41);
            proto_util.writeString(ms, content);
            return ms;
        }


        static public MemoryStream write_31_42()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 42);
            return ms;
        }


        /// <summary>
        /// The whole list goes to proto_util.writeLoopUInt in one call. That method decides how the
        /// count and elements are laid out and what an empty list produces; this method adds
        /// nothing around it.
        /// </summary>
        static public MemoryStream write_31_44(List<uint> ids)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 44);
            proto_util.writeLoopUInt(ms, ids);
            return ms;
        }


        static public MemoryStream write_31_45()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 45);
            return ms;
        }


        static public MemoryStream write_31_46()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 46);
            return ms;
        }


        static public MemoryStream write_31_47()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 47);
            return ms;
        }


        static public MemoryStream write_31_48()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 48);
            return ms;
        }


        static public MemoryStream write_31_49()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 49);
            return ms;
        }


        /// <summary>
        /// roleId is written as a 64-bit unsigned value, the same width used for roleId in
        /// write_31_3 and write_31_13.
        /// </summary>
        static public MemoryStream write_31_50(ulong roleId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 50);
            proto_util.writeULong(ms, roleId);
            return ms;
        }


        static public MemoryStream write_31_51()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 51);
            return ms;
        }


        /// <summary>
        /// id and price are both uints written back to back. A caller who swaps the arguments still
        /// gets a well-formed message carrying the values in the wrong slots.
        /// </summary>
        static public MemoryStream write_31_52(uint id, uint price)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 52);
            proto_util.writeUInt(ms, id);
            proto_util.writeUInt(ms, price);
            return ms;
        }


        /// <summary>
        /// type is written before page, and both are single bytes.
        /// </summary>
        static public MemoryStream write_31_53(byte type, byte page)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 53);
            proto_util.writeUByte(ms, type);
            proto_util.writeUByte(ms, page);
            return ms;
        }


        static public MemoryStream write_31_54()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 54);
            return ms;
        }


        /// <summary>
        /// The payload is one uint. write_31_58 has the same shape under sub-number 58, and
        /// write_31_59 and write_31_69 under 59 and 69.
        /// </summary>
        static public MemoryStream write_31_56(uint npc)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 56);
            proto_util.writeUInt(ms, npc);
            return ms;
        }


        static public MemoryStream write_31_58(uint npcId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 58);
            proto_util.writeUInt(ms, npcId);
            return ms;
        }


        static public MemoryStream write_31_59(uint id)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 59);
            proto_util.writeUInt(ms, id);
            return ms;
        }


        static public MemoryStream write_31_60()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 60);
            return ms;
        }


        static public MemoryStream write_31_63()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 63);
            return ms;
        }


        /// <summary>
        /// The single type byte follows the header, matching the layout of write_31_40 under a
        /// different sub-number.
        /// </summary>
        static public MemoryStream write_31_64(byte type)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 64);
            proto_util.writeUByte(ms, type);
            return ms;
        }


        static public MemoryStream write_31_65()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 65);
            return ms;
        }


        /// <summary>
        /// This carries only a name string, unlike write_31_1, which follows its name with an icon
        /// uint.
        /// </summary>
        static public MemoryStream write_31_66(string name)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 66);
            proto_util.writeString(ms, name);
            return ms;
        }


        static public MemoryStream write_31_68()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 68);
            return ms;
        }


        static public MemoryStream write_31_69(uint id)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 31);
            proto_util.writeUByte(ms, 69);
            proto_util.writeUInt(ms, id);
            return ms;
        }
    }
}
