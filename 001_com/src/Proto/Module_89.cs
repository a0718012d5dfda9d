namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 89: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_89
{
    public static MemoryStream write_89_3(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 89);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_89_4(String inviteCode)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 89);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeString(_ms, inviteCode);
        return _ms;
    }
}}
