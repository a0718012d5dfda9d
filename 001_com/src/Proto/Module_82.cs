/*
 * Builds module 82 requests, one new MemoryStream per call, with no shared state. Only two of them
 * carry a field after the header: write_82_4 sends a UInt32 roomId and write_82_7 a UInt64 roleId.
 * The rest send the two header bytes alone. No list or custom type is written, so only System and
 * System.IO are imported.
 */
namespace Proto
{
using System;
using System.IO;

/// <summary>
/// Builds outgoing messages for module 82: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_82
{
    public static MemoryStream write_82_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 82);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_82_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 82);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    public static MemoryStream write_82_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 82);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    /// <summary>
    /// roomId is a UInt32 here, wider than the UInt16 roomId of module 91. A value meant for one
    /// can't be passed to the other without a cast.
    /// </summary>
    public static MemoryStream write_82_4(UInt32 roomId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 82);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUInt(_ms, roomId);
        return _ms;
    }

    public static MemoryStream write_82_6()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 82);
        proto_util.writeUByte(_ms, 6);
        return _ms;
    }

    /// <summary>
    /// roleId is a UInt64, the same width as the roleId sent by modules 73, 85 and 91.
    /// </summary>
    public static MemoryStream write_82_7(UInt64 roleId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 82);
        proto_util.writeUByte(_ms, 7);
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }

    public static MemoryStream write_82_9()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 82);
        proto_util.writeUByte(_ms, 9);
        return _ms;
    }

    public static MemoryStream write_82_20()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 82);
        proto_util.writeUByte(_ms, 20);
        return _ms;
    }
}
}
