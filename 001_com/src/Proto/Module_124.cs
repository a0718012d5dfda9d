/*
 * Each static method below builds one outgoing module-124 message in a new MemoryStream: the byte
 * 124, then the sub number, then the method's arguments in parameter order. The methods share no
 * state, so they can be called in any order, and every call returns a fresh stream that belongs to
 * the caller. The SIGN_ constants line up with the sub numbers of the writers.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 124: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_124
{
    /// <summary>
    /// Each value equals 124 × 256 + sub, so its high byte matches the module byte and its low byte
    /// matches the sub byte that the write_124_ method with the same suffix writes. For example,
    /// 124 × 256 = 31744, plus 1 gives 31745, and SIGN_124_13 is 31744 + 13 = 31757.
    /// </summary>
    public const uint SIGN_124_1 = 31745;
    public const uint SIGN_124_2 = 31746;
    public const uint SIGN_124_3 = 31747;
    public const uint SIGN_124_4 = 31748;
    public const uint SIGN_124_5 = 31749;
    public const uint SIGN_124_7 = 31751;
    public const uint SIGN_124_8 = 31752;
    public const uint SIGN_124_9 = 31753;
    public const uint SIGN_124_10 = 31754;
    public const uint SIGN_124_11 = 31755;
    public const uint SIGN_124_12 = 31756;
    public const uint SIGN_124_13 = 31757;

    /// <summary>
    /// A message with no arguments is only the two header bytes.
    /// </summary>
    public static MemoryStream write_124_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 1);
        // The stream is returned with no Seek back to the start. MemoryStream.ToArray still yields
        // every written byte whatever the Position is.
        return _ms;
    }

    /// <summary>
    /// Here lvl is a full UInt32. In write_124_7 and write_124_13 lvl is a Byte, so the two kinds
    /// of level cannot be passed interchangeably.
    /// </summary>
    public static MemoryStream write_124_2(UInt32 lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUInt(_ms, lvl);
        return _ms;
    }

    public static MemoryStream write_124_3(Boolean isAutoBuy)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeBool(_ms, isAutoBuy);
        return _ms;
    }

    public static MemoryStream write_124_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    public static MemoryStream write_124_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }

    public static MemoryStream write_124_7(Byte lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 7);
        // As a Byte, lvl is limited to 0–255. A caller holding an int must cast it, and an
        // unchecked cast silently keeps only the low 8 bits, so 300 becomes 44.
        proto_util.writeUByte(_ms, lvl);
        return _ms;
    }

    public static MemoryStream write_124_8(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_124_9(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 9);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_124_10()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 10);
        return _ms;
    }

    public static MemoryStream write_124_11(Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 11);
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }

    public static MemoryStream write_124_12()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 12);
        return _ms;
    }

    public static MemoryStream write_124_13(Byte lvl, String name)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 124);
        proto_util.writeUByte(_ms, 13);
        // The level byte goes out before the string. A reader must take the fields in the same
        // order, so swapping these two calls would misalign the whole body.
        proto_util.writeUByte(_ms, lvl);
        proto_util.writeString(_ms, name);
        return _ms;
    }
}}
