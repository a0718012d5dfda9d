/*
 * Builds module 106 requests around a loop id or id and a point id. Sub 1 is bare. Sub 2 sends
 * loopId, pointId and a list of auto-buy ids. Sub 3 sends loopId alone, and sub 4 sends id,
 * pointId and one autoBuy flag.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 106: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_106
{
    public static MemoryStream write_106_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 106);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_106_2(UInt16 loopId, Byte pointId, List<UInt32> autoBuys)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 106);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUShort(_ms, loopId);
        proto_util.writeUByte(_ms, pointId);
        // autoBuys goes through writeLoopUInt, the same list writer that PTrumpActive uses for its
        // skill lists.
        proto_util.writeLoopUInt(_ms, autoBuys);
        return _ms;
    }

    public static MemoryStream write_106_3(UInt16 loopId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 106);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUShort(_ms, loopId);
        return _ms;
    }

    public static MemoryStream write_106_4(UInt16 id, Byte pointId, Boolean autoBuy)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 106);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUShort(_ms, id);
        proto_util.writeUByte(_ms, pointId);
        proto_util.writeBool(_ms, autoBuy);
        return _ms;
    }
}}
