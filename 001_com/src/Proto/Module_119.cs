/*
 * Builds module 119 requests keyed by a position byte. Sub 1 is bare, 2 sends pos, and 3 adds
 * isForce. Sub 4 adds a goods id, and sub 5 puts a role id before pos.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 119: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_119
{
    public static MemoryStream write_119_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 119);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_119_2(Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 119);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }

    /// <summary>
    /// isForce is a byte, not a bool, so the caller chooses the exact value written.
    /// </summary>
    public static MemoryStream write_119_3(Byte pos, Byte isForce)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 119);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, pos);
        proto_util.writeUByte(_ms, isForce);
        return _ms;
    }

    public static MemoryStream write_119_4(Byte pos, UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 119);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, pos);
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    /// <summary>
    /// Unlike subs 2 to 4, pos comes after the role id here, so it is not the first payload field.
    /// </summary>
    public static MemoryStream write_119_5(UInt64 roleId, Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 119);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeULong(_ms, roleId);
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }
}}
