namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 44: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_44
{
    public static MemoryStream write_44_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 44);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_44_3(Byte id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 44);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, id);
        return _ms;
    }

    public static MemoryStream write_44_5(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 44);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }
}}
