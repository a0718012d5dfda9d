namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 94: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_94
{
    public static MemoryStream write_94_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 94);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }
}}
