/*
 * Each static method builds one outgoing module-65 message in a new MemoryStream: the byte 65, the
 * sub number, and an optional page byte. The constants give 65 × 256 + sub for a wider set of subs
 * than the writers cover. Each call stands alone and returns a new stream.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 65: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_65
{
    /// <summary>
    /// Each value is 65 × 256 + sub. For example, 65 × 256 = 16640, plus 1 gives 16641, and
    /// WINNER_65_21 is 16640 + 21 = 16661.
    /// </summary>
    public const uint QUALIFY_LEFT_TIME_65_1 = 16641;
    public const uint QUALIFY_INFO_65_2 = 16642;
    public const uint QUALIFY_RANK_65_3 = 16643;
    public const uint QUALIFY_CROSS_RANK_65_4 = 16644;
    public const uint QUALIFY_MATCH_65_5 = 16645;
    public const uint QUALIFY_MATCH_CANCEL_65_6 = 16646;
    public const uint QUALIFY_VS_INFO_65_7 = 16647;
    public const uint QUALIFY_COUNT_DOWN_65_9 = 16649;
    public const uint QUALIFY_BATTLE_RESULT_65_10 = 16650;
    public const uint PHASE_CHANGE_65_11 = 16651;
    public const uint FINAL_INFO_65_12 = 16652;
    public const uint FINAL_RANK_65_13 = 16653;
    public const uint FINAL_RECORD_65_14 = 16654;
    public const uint FINAL_RECORD_UPDATE_65_15 = 16655;
    public const uint FINAL_MATCH_65_16 = 16656;
    public const uint ENCOURAGE_GET_65_17 = 16657;
    public const uint ENCOURAGE_OPEN_65_18 = 16658;
    public const uint FINAL_RESULT_65_19 = 16659;
    public const uint FINAL_TOP_65_20 = 16660;
    public const uint WINNER_65_21 = 16661;

    /// <summary>
    /// write_65_2 and the other argument-free writers emit exactly the two header bytes.
    /// </summary>
    public static MemoryStream write_65_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    public static MemoryStream write_65_3(Byte page)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 3);
        // page is a Byte, so only pages 0 to 255 can be requested.
        proto_util.writeUByte(_ms, page);
        return _ms;
    }

    public static MemoryStream write_65_4(Byte page)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 4);
        // This layout is identical to write_65_3 except for the sub byte, so mixing the two up
        // sends a valid-looking request for the other sub.
        proto_util.writeUByte(_ms, page);
        return _ms;
    }

    public static MemoryStream write_65_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }

    public static MemoryStream write_65_6()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 6);
        return _ms;
    }

    public static MemoryStream write_65_12()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 12);
        return _ms;
    }

    public static MemoryStream write_65_13(Byte page)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 13);
        // write_65_13 again carries a single page byte, with the same 0–255 limit.
        proto_util.writeUByte(_ms, page);
        return _ms;
    }

    public static MemoryStream write_65_16()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 16);
        return _ms;
    }

    public static MemoryStream write_65_17()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 17);
        return _ms;
    }

    public static MemoryStream write_65_20()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 65);
        proto_util.writeUByte(_ms, 20);
        return _ms;
    }
}}
