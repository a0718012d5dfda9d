/*
 * Builds module 90 requests, each in a new MemoryStream, with no shared state. Sub-ids 4 to 7 all
 * lead with a one-byte resId, and 5 adds a type byte after it. Sub-id 9 sends a UInt16 level. The
 * ResourceDomain message classes read module 90 replies, and their getCode values are 90 * 256 +
 * sub-id.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 90: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_90
{
    public static MemoryStream write_90_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 90);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_90_4(Byte resId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 90);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, resId);
        return _ms;
    }

    /// <summary>
    /// resId comes before type, and the receiver reads them in that order.
    /// </summary>
    public static MemoryStream write_90_5(Byte resId, Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 90);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, resId);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_90_6(Byte resId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 90);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUByte(_ms, resId);
        return _ms;
    }

    public static MemoryStream write_90_7(Byte resId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 90);
        proto_util.writeUByte(_ms, 7);
        proto_util.writeUByte(_ms, resId);
        return _ms;
    }

    /// <summary>
    /// lvl is a UInt16, the same type as the ushort lvl that ResourceDomainGetLvlRewardMsg_90_9
    /// reads back, so levels above 65535 can't be requested.
    /// </summary>
    public static MemoryStream write_90_9(UInt16 lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 90);
        proto_util.writeUByte(_ms, 9);
        proto_util.writeUShort(_ms, lvl);
        return _ms;
    }
}}
