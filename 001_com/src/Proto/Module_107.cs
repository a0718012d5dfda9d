/*
 * Builds module 107 requests. Subs 2, 3, 4, 7 and 8 send only the module and sub bytes, while 1, 5
 * and 6 add arguments. Each call creates its own stream, so the results of separate calls never
 * share a buffer.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 107: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_107
{
    /// <summary>
    /// type is a single byte. Sub 6 also sends a type byte but follows it with an index.
    /// </summary>
    public static MemoryStream write_107_1(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 107);
        proto_util.writeUByte(_ms, 1);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_107_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 107);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    public static MemoryStream write_107_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 107);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_107_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 107);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    /// <summary>
    /// Any byte value of dir is written exactly as given.
    /// </summary>
    public static MemoryStream write_107_5(Byte dir)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 107);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, dir);
        return _ms;
    }

    /// <summary>
    /// index is an unsigned short after the type byte. By module * 256 + sub, this is command 107 *
    /// 256 + 6 = 27398.
    /// </summary>
    public static MemoryStream write_107_6(Byte type, UInt16 index)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 107);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUShort(_ms, index);
        return _ms;
    }

    public static MemoryStream write_107_7()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 107);
        proto_util.writeUByte(_ms, 7);
        return _ms;
    }

    public static MemoryStream write_107_8()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 107);
        proto_util.writeUByte(_ms, 8);
        return _ms;
    }
}}
