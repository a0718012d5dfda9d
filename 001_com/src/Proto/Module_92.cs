namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 92: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_92
{
    public static MemoryStream write_92_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 92);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }
}}
