namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 86: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_86
{
    public static MemoryStream write_86_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 86);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_86_2(Boolean useGoods, Byte type, Byte lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 86);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeBool(_ms, useGoods);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUByte(_ms, lvl);
        return _ms;
    }
}}
