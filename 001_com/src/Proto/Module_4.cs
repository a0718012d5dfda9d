namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 4: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public partial class Module_4
{
    public static MemoryStream write_4_32()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, 32);
        return _ms;
    }

    // The inspiration bought on a map (answer 4_30); layout of this client's own.
    public static MemoryStream write_4_30(UInt32 mapId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, 30);
        proto_util.writeUInt(_ms, mapId);
        return _ms;
    }

    // Buys inspiration on a map: how (answer 4_31); layout of this client's own.
    public static MemoryStream write_4_31(UInt32 mapId, Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, 31);
        proto_util.writeUInt(_ms, mapId);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_4_33(UInt32 mapId, UInt32 instance)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, 33);
        proto_util.writeUInt(_ms, mapId);
        proto_util.writeUInt(_ms, instance);
        return _ms;
    }

    /// <summary>
    /// Asks for a map switch (answer 4_1): the map, isTransfer as the caller gives it, the point
    /// x, y and the npc asking for it; layout of this client's own.
    /// </summary>
    public static MemoryStream write_4_1(UInt32 mapid, Boolean isTransfer, UInt16 x, UInt16 y, UInt64 npcId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, 1);
        proto_util.writeUInt(_ms, mapid);
        proto_util.writeBool(_ms, isTransfer);
        proto_util.writeUShort(_ms, x);
        proto_util.writeUShort(_ms, y);
        proto_util.writeULong(_ms, npcId);
        return _ms;
    }

    /// <summary>The scene of the switched map is loaded; no fields, layout of this client's own.</summary>
    public static MemoryStream write_4_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }
}}
