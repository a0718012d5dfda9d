/*
 * Holds the command ids of module 85 as constants and builds its requests, each in a new
 * MemoryStream, with no state kept between calls. Each constant puts the module and sub-id into
 * one combined number. The writers instead send them as two separate header bytes, followed by the
 * fields.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 85: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_85
{
    /// <summary>
    /// Each id is 85 * 256 + sub-id. Since 85 * 256 = 21760, ACTION_85_1 is 21761 and ACTION_85_13
    /// is 21773, with the module in the high byte and the sub-id in the low one.
    /// </summary>
    public const uint ACTION_85_1 = 21761;
    public const uint ACTION_85_2 = 21762;
    public const uint ACTION_85_3 = 21763;
    public const uint ACTION_85_4 = 21764;
    public const uint ACTION_85_5 = 21765;
    public const uint ACTION_85_6 = 21766;
    public const uint ACTION_85_8 = 21768;
    public const uint ACTION_85_9 = 21769;
    public const uint ACTION_85_10 = 21770;
    public const uint ACTION_85_11 = 21771;
    public const uint ACTION_85_12 = 21772;
    public const uint ACTION_85_13 = 21773;

    public static MemoryStream write_85_3(Boolean isAutoBuy)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 85);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeBool(_ms, isAutoBuy);
        return _ms;
    }

    /// <summary>
    /// fairy is one byte, so only values 0 to 255 can be sent.
    /// </summary>
    public static MemoryStream write_85_4(Byte fairy)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 85);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, fairy);
        return _ms;
    }

    public static MemoryStream write_85_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 85);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }

    public static MemoryStream write_85_6()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 85);
        proto_util.writeUByte(_ms, 6);
        return _ms;
    }

    public static MemoryStream write_85_9()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 85);
        proto_util.writeUByte(_ms, 9);
        return _ms;
    }

    public static MemoryStream write_85_11()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 85);
        proto_util.writeUByte(_ms, 11);
        return _ms;
    }

    /// <summary>
    /// roleId is the only field and goes out as a UInt64 after the header.
    /// </summary>
    public static MemoryStream write_85_12(UInt64 roleId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 85);
        proto_util.writeUByte(_ms, 12);
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }
}}
