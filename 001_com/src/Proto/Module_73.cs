/*
 * Builds module 73 requests, each in its own new MemoryStream. Most of them send roleId as a
 * UInt64 first, followed by one-byte fields such as isOpenView or pos. Sub-ids 3 and 5 send only
 * the header, and no state is kept between calls.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 73: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_73
{
    public static MemoryStream write_73_1(UInt64 roleId, Byte isOpenView)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 73);
        proto_util.writeUByte(_ms, 1);
        proto_util.writeULong(_ms, roleId);
        // isOpenView is a Byte, not a Boolean, so whatever value the caller passes goes out
        // unchanged, not just 0 or 1.
        proto_util.writeUByte(_ms, isOpenView);
        return _ms;
    }

    public static MemoryStream write_73_2(UInt64 roleId, Byte pos, UInt32 num)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 73);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeULong(_ms, roleId);
        proto_util.writeUByte(_ms, pos);
        // pos is one byte, so positions stay within 0 to 255. num is the wider UInt32 field after
        // it.
        proto_util.writeUInt(_ms, num);
        return _ms;
    }

    public static MemoryStream write_73_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 73);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_73_4(UInt64 roleId, Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 73);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeULong(_ms, roleId);
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }

    public static MemoryStream write_73_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 73);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }
}}
