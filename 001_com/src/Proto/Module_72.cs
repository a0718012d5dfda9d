/*
 * Each method starts a new MemoryStream, so no bytes carry over from one request to the next, and
 * the class keeps no state between calls. The two leading bytes (72 and a sub-id from 1 to 8) tell
 * the requests apart. The fields after them carry no tags, so their order and their types (Byte,
 * UInt32, Boolean, lists) are the whole format the receiver parses.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 72: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_72
{
    public static MemoryStream write_72_1(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 72);
        proto_util.writeUByte(_ms, 1);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_72_2(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 72);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_72_3(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 72);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_72_4(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 72);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    /// <summary>
    /// times is a single byte, so one request can carry at most 255. isAutoBuy follows it as a
    /// Boolean, written through writeBool.
    /// </summary>
    public static MemoryStream write_72_5(UInt32 id, Byte times, Boolean isAutoBuy)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 72);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUByte(_ms, times);
        proto_util.writeBool(_ms, isAutoBuy);
        return _ms;
    }

    /// <summary>
    /// The two lists go out back to back after id, lockPos first. Swapping the two loop calls would
    /// change the byte layout the receiver parses.
    /// </summary>
    public static MemoryStream write_72_6(UInt32 id, List<Byte> lockPos, List<PKeyValue> goodsCost)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 72);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUInt(_ms, id);
        proto_util.writeLoopUByte(_ms, lockPos);
        PKeyValue.writeLoop(_ms, goodsCost);
        return _ms;
    }

    public static MemoryStream write_72_7(UInt32 id, Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 72);
        proto_util.writeUByte(_ms, 7);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    /// <summary>
    /// Only the two header bytes go out, so the sub-id alone names this request.
    /// </summary>
    public static MemoryStream write_72_8()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 72);
        proto_util.writeUByte(_ms, 8);
        return _ms;
    }
}}
