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
public class Module_4
{
    public static MemoryStream write_4_32()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, 32);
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
}}
