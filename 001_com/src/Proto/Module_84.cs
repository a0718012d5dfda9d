namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 84: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_84
{
    public static MemoryStream write_84_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 84);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }
}}
