namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 87: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_87
{
    public static MemoryStream write_87_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 87);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_87_2(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 87);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }
}}
