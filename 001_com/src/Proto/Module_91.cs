/*
 * Builds module 91 requests, each in a new MemoryStream, with no state kept between calls. The
 * fields mix widths: a one-byte type, a UInt32 num, a UInt16 roomId, a String and a UInt64 roleId.
 * Each method writes them in its parameter order. Sub-ids 3, 11, 12 and 16 send the header alone.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 91: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_91
{
    /// <summary>
    /// type comes before num, so swapping the two write calls would shift every byte after the
    /// header.
    /// </summary>
    public static MemoryStream write_91_1(Byte type, UInt32 num)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 1);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUInt(_ms, num);
        return _ms;
    }

    public static MemoryStream write_91_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    /// <summary>
    /// roomId is a UInt16 here, so these requests can only name rooms 0 to 65535, unlike the UInt32
    /// roomId of module 82.
    /// </summary>
    public static MemoryStream write_91_4(Byte type, UInt16 roomId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUShort(_ms, roomId);
        return _ms;
    }

    public static MemoryStream write_91_5(UInt16 roomId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUShort(_ms, roomId);
        return _ms;
    }

    public static MemoryStream write_91_6(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    /// <summary>
    /// words goes to writeString as given, and its encoding and length handling are left to that
    /// writer.
    /// </summary>
    public static MemoryStream write_91_8(String words)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeString(_ms, words);
        return _ms;
    }

    public static MemoryStream write_91_11()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 11);
        return _ms;
    }

    public static MemoryStream write_91_12()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 12);
        return _ms;
    }

    /// <summary>
    /// roleId is a UInt64, the same width as the roleId in modules 73, 82 and 85.
    /// </summary>
    public static MemoryStream write_91_15(UInt64 roleId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 15);
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }

    public static MemoryStream write_91_16()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 91);
        proto_util.writeUByte(_ms, 16);
        return _ms;
    }
}}
