/*
 * Builds module 103 requests: subs 1 through 4 send only the module and sub bytes, and sub 7 adds
 * one result byte. None of the streams is rewound before it is returned.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 103: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_103
{
    public static MemoryStream write_103_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 103);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_103_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 103);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    public static MemoryStream write_103_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 103);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_103_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 103);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    /// <summary>
    /// Sub 7 is the only builder here with a payload. By module * 256 + sub, its id is 103 * 256 +
    /// 7 = 26375.
    /// </summary>
    public static MemoryStream write_103_7(Byte result)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 103);
        proto_util.writeUByte(_ms, 7);
        proto_util.writeUByte(_ms, result);
        return _ms;
    }
}}
