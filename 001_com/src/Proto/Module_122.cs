namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 122: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_122
{
    public static MemoryStream write_122_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 122);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_122_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 122);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    public static MemoryStream write_122_3(UInt16 id, Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 122);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUShort(_ms, id);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_122_4(UInt16 id, Byte lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 122);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUShort(_ms, id);
        proto_util.writeUByte(_ms, lvl);
        return _ms;
    }
}}
