/*
 * Builds module 88 requests, each in its own new MemoryStream, with no state kept between calls.
 * Sub-ids 1 to 4 send the two header bytes alone, and only sub-id 6 carries a field.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 88: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_88
{
    public static MemoryStream write_88_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 88);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_88_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 88);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    public static MemoryStream write_88_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 88);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_88_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 88);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    /// <summary>
    /// num is a Byte, so a request can ask for at most 255. A larger int needs an explicit cast to
    /// be passed, and in unchecked C# that cast drops the high bits: for example, 300 becomes 44.
    /// </summary>
    public static MemoryStream write_88_6(Byte num)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 88);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUByte(_ms, num);
        return _ms;
    }
}}
