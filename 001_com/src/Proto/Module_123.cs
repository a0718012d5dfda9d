/*
 * Builds module 123 requests. Subs 1 and 3 are bare, 2 sends a note string, 4 and 6 send an
 * unsigned long id, and 5 and 8 send a page byte. Subs 4 and 6, like 5 and 8, have identical
 * payloads, so the sub byte alone tells each pair apart.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 123: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_123
{
    public static MemoryStream write_123_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 123);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    /// <summary>
    /// note is the only string argument in this module, and it goes straight after the sub byte.
    /// </summary>
    public static MemoryStream write_123_2(String note)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 123);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeString(_ms, note);
        return _ms;
    }

    public static MemoryStream write_123_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 123);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_123_4(UInt64 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 123);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeULong(_ms, id);
        return _ms;
    }

    public static MemoryStream write_123_5(Byte page)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 123);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, page);
        return _ms;
    }

    public static MemoryStream write_123_6(UInt64 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 123);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeULong(_ms, id);
        return _ms;
    }

    /// <summary>
    /// There is no sub 7 builder. The page for sub 8 is one byte, from 0 to 255.
    /// </summary>
    public static MemoryStream write_123_8(Byte page)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 123);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeUByte(_ms, page);
        return _ms;
    }
}}
