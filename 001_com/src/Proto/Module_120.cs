/*
 * Builds module 120 requests. Subs 1, 2 and 5 are bare, and sub 3 sends a oneKey flag and then a
 * list of PTreaBagSelect entries. Subs 4 and 6 each send a single byte, count and times
 * respectively.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 120: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_120
{
    public static MemoryStream write_120_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 120);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_120_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 120);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    /// <summary>
    /// oneKey is written before the select list, and the list goes through
    /// PTreaBagSelect.writeLoop, so its element layout is set there.
    /// </summary>
    public static MemoryStream write_120_3(Boolean oneKey, List<PTreaBagSelect> select)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 120);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeBool(_ms, oneKey);
        PTreaBagSelect.writeLoop(_ms, select);
        return _ms;
    }

    /// <summary>
    /// count and times are single bytes, so each is limited to 0 through 255 by its parameter type.
    /// </summary>
    public static MemoryStream write_120_4(Byte count)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 120);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, count);
        return _ms;
    }

    public static MemoryStream write_120_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 120);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }

    public static MemoryStream write_120_6(Byte times)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 120);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUByte(_ms, times);
        return _ms;
    }
}}
