namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 46: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_46
{
    public static MemoryStream write_46_2(Byte answer)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 46);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUByte(_ms, answer);
        return _ms;
    }

    public static MemoryStream write_46_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 46);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    public static MemoryStream write_46_5(Byte state)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 46);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, state);
        return _ms;
    }
}}
