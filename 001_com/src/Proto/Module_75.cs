namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 75: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_75
{
    public static MemoryStream write_75_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 75);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_75_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 75);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }
}}
