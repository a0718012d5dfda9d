/*
 * Builds module 121 requests and also exposes their command ids as CMD_121_ constants, each equal
 * to 121 * 256 + sub. Subs 2, 3 and 4 send the same single id, so only the sub byte tells them
 * apart. Sub 6 adds a type byte after the id.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 121: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_121
{
    /// <summary>
    /// 121 * 256 = 30976, so sub 1 is 30977 and sub 6 is 30982. The constants and the sub bytes
    /// below must change together.
    /// </summary>
    public const uint CMD_121_1 = 30977;
    public const uint CMD_121_2 = 30978;
    public const uint CMD_121_3 = 30979;
    public const uint CMD_121_4 = 30980;
    public const uint CMD_121_5 = 30981;
    public const uint CMD_121_6 = 30982;

    public static MemoryStream write_121_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 121);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_121_2(UInt16 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 121);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUShort(_ms, id);
        return _ms;
    }

    public static MemoryStream write_121_3(UInt16 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 121);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUShort(_ms, id);
        return _ms;
    }

    public static MemoryStream write_121_4(UInt16 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 121);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUShort(_ms, id);
        return _ms;
    }

    public static MemoryStream write_121_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 121);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }

    /// <summary>
    /// id precedes type, and this is the only builder here with two payload fields.
    /// </summary>
    public static MemoryStream write_121_6(UInt16 id, Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 121);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUShort(_ms, id);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }
}}
