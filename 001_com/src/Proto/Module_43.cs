namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 43: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_43
{
    public static MemoryStream write_43_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 43);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_43_3(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 43);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_43_4(UInt32 mapId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 43);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUInt(_ms, mapId);
        return _ms;
    }
}}
