/*
 * Builds module 74 requests, one new MemoryStream per call, with no shared state. Sub-ids 1, 3, 4,
 * 5 and 8 carry nothing past the two header bytes, so the sub-id alone names the request. Sub-id 2
 * adds a one-byte pos, and 10 adds a one-byte times.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 74: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_74
{
    public static MemoryStream write_74_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 74);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_74_2(Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 74);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }

    public static MemoryStream write_74_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 74);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_74_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 74);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    public static MemoryStream write_74_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 74);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }

    public static MemoryStream write_74_8()
    {
        // The sub byte here is 8, not 6: the values follow the method names, which skip numbers,
        // so they can't be worked out by counting.
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 74);
        proto_util.writeUByte(_ms, 8);
        return _ms;
    }

    /// <summary>
    /// times is a Byte, so the largest count one request can carry is 255.
    /// </summary>
    public static MemoryStream write_74_10(Byte times)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 74);
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, times);
        return _ms;
    }
}}
