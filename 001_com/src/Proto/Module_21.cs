namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 21: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_21
{
    public static MemoryStream write_21_8(UInt16 petId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 21);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeUShort(_ms, petId);
        return _ms;
    }
}}
