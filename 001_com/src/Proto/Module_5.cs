/*
 * Builds outgoing module 5 messages. Each static method allocates a new MemoryStream, writes the
 * module byte 5 and its sub-command byte, then writes its arguments one after another in parameter
 * order through proto_util, and returns the stream to the caller. The write order is the whole
 * layout, because no field tags are written, so inserting, dropping or reordering a write changes
 * the format. No state is shared between calls, and the one constant encodes a module and
 * sub-command pair as a single number.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

public class Module_5
{
    /// <summary>
    /// Packs module 5 and sub-command 27 into one value as module * 256 + sub-command: 5 * 256 + 27
    /// = 1307. This puts the module in the high byte and the sub-command in the low byte, matching
    /// the two header bytes that write_5_27 writes.
    /// </summary>
    public const uint __5_27 = 5 * 256 + 27;


    /// <summary>
    /// The smallest payload shape here is the header plus one repos byte, so the stream holds 5, 1,
    /// repos.
    /// </summary>
    public static MemoryStream write_5_1(Byte repos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 1);
        proto_util.writeUByte(_ms, repos);
        return _ms;
    }

    /// <summary>
    /// name is written last via writeString, so whatever length encoding it uses sits at the end of
    /// the message and does not move id.
    /// </summary>
    public static MemoryStream write_5_3(UInt32 id, String name)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUInt(_ms, id);
        proto_util.writeString(_ms, name);
        return _ms;
    }

    /// <summary>
    /// write_5_4 and write_5_5 carry the same payload, a UInt id followed by a UShort. Only the
    /// sub-command byte, 4 or 5, separates them.
    /// </summary>
    public static MemoryStream write_5_4(UInt32 id, UInt16 count)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUShort(_ms, count);
        return _ms;
    }

    public static MemoryStream write_5_5(UInt32 id, UInt16 num)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUShort(_ms, num);
        return _ms;
    }

    /// <summary>
    /// Two single-byte flags follow the 32-bit id, with repos before set.
    /// </summary>
    public static MemoryStream write_5_6(UInt32 id, Byte repos, Byte set)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUByte(_ms, repos);
        proto_util.writeUByte(_ms, set);
        return _ms;
    }

    public static MemoryStream write_5_7(UInt32 id, Byte set)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 7);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUByte(_ms, set);
        return _ms;
    }

    /// <summary>
    /// isBind goes through writeBool after goodsId and num. For example, goodsId 100, num 3 and
    /// true give the header 5, 8, then UInt 100, UShort 3 and the boolean.
    /// </summary>
    public static MemoryStream write_5_8(UInt32 goodsId, UInt16 num, Boolean isBind)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeUInt(_ms, goodsId);
        proto_util.writeUShort(_ms, num);
        proto_util.writeBool(_ms, isBind);
        return _ms;
    }

    /// <summary>
    /// write_5_9, write_5_11 and write_5_18 each carry one type byte and differ only by sub-command
    /// 9, 11 or 18.
    /// </summary>
    public static MemoryStream write_5_9(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 9);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    /// <summary>
    /// Two bytes, type and pos, come before the 32-bit goodsId. In write_5_14, by contrast, pos is
    /// the only byte ahead of a UInt.
    /// </summary>
    public static MemoryStream write_5_10(Byte type, Byte pos, UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUByte(_ms, pos);
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    public static MemoryStream write_5_11(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 11);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_5_12(UInt32 goodsId, UInt16 num)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 12);
        proto_util.writeUInt(_ms, goodsId);
        proto_util.writeUShort(_ms, num);
        return _ms;
    }

    /// <summary>
    /// This is a header-only message: the two bytes 5 and 13 with no payload. write_5_15,
    /// write_5_32, write_5_40, write_5_42 and write_5_43 share this shape.
    /// </summary>
    public static MemoryStream write_5_13()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 13);
        return _ms;
    }

    public static MemoryStream write_5_14(Byte pos, UInt32 chipId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 14);
        proto_util.writeUByte(_ms, pos);
        proto_util.writeUInt(_ms, chipId);
        return _ms;
    }

    public static MemoryStream write_5_15()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 15);
        return _ms;
    }

    /// <summary>
    /// num here is a Byte, not the UShort used for counts in write_5_4 and write_5_12, so values
    /// above 255 cannot be passed.
    /// </summary>
    public static MemoryStream write_5_16(Byte repos, Byte num)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 16);
        proto_util.writeUByte(_ms, repos);
        proto_util.writeUByte(_ms, num);
        return _ms;
    }

    public static MemoryStream write_5_17(Byte repos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 17);
        proto_util.writeUByte(_ms, repos);
        return _ms;
    }

    public static MemoryStream write_5_18(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 18);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    /// <summary>
    /// id here is a UInt16, two bytes narrower than the UInt id in most other methods of this
    /// module. It is followed by the 32-bit goodsId and a UShort num.
    /// </summary>
    public static MemoryStream write_5_19(UInt16 id, UInt32 goodsId, UInt16 num)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 19);
        proto_util.writeUShort(_ms, id);
        proto_util.writeUInt(_ms, goodsId);
        proto_util.writeUShort(_ms, num);
        return _ms;
    }

    /// <summary>
    /// write_5_20 and write_5_34 take identical arguments and write them in the same order. Only
    /// the sub-command, 20 or 34, differs.
    /// </summary>
    public static MemoryStream write_5_20(Byte actionType, UInt32 id, Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 20);
        proto_util.writeUByte(_ms, actionType);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }

    public static MemoryStream write_5_22(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 22);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_5_23(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 23);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    /// <summary>
    /// Both UInt values are written back to back, id first. Passing them swapped still produces a
    /// well-formed message, but with the meanings exchanged.
    /// </summary>
    public static MemoryStream write_5_25(UInt32 id, UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 25);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    public static MemoryStream write_5_26(UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 26);
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    /// <summary>
    /// Uses the same header pair that __5_27 encodes. Here id and num are both UShort, and
    /// bindFirst is appended with writeBool.
    /// </summary>
    public static MemoryStream write_5_27(UInt16 id, UInt16 num, Boolean bindFirst)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 27);
        proto_util.writeUShort(_ms, id);
        proto_util.writeUShort(_ms, num);
        proto_util.writeBool(_ms, bindFirst);
        return _ms;
    }

    /// <summary>
    /// Compare write_5_6: same UInt id and leading repos byte, but the second byte here is type
    /// rather than set, under sub-command 30.
    /// </summary>
    public static MemoryStream write_5_30(UInt32 id, Byte repos, Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 30);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUByte(_ms, repos);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_5_31(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 31);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_5_32()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 32);
        return _ms;
    }

    /// <summary>
    /// repos precedes the id list. The list's on-wire form, including how an empty list is written,
    /// is decided by writeLoopUInt.
    /// </summary>
    public static MemoryStream write_5_33(Byte repos, List<UInt32> list)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 33);
        proto_util.writeUByte(_ms, repos);
        proto_util.writeLoopUInt(_ms, list);
        return _ms;
    }

    public static MemoryStream write_5_34(Byte actionType, UInt32 id, Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 34);
        proto_util.writeUByte(_ms, actionType);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }

    /// <summary>
    /// This is the longest fixed payload here: the repos and smeltYpe bytes, the 32-bit id, then
    /// the slot byte. That makes seven bytes after the header when writeUInt writes four bytes.
    /// </summary>
    public static  MemoryStream write_5_36(Byte repos, Byte smeltYpe, UInt32 id, Byte slot)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 36);
        proto_util.writeUByte(_ms, repos);
        proto_util.writeUByte(_ms, smeltYpe);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUByte(_ms, slot);
        return _ms;
    }

    public static MemoryStream write_5_40()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 40);
        return _ms;
    }

    /// <summary>
    /// pos is the only payload byte, so the stream is 5, 41, pos.
    /// </summary>
    public static MemoryStream write_5_41(Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 41);
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }

    public static MemoryStream write_5_42()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 42);
        return _ms;
    }

    public static MemoryStream write_5_43()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, 43);
        return _ms;
    }

}}
