namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 70: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_70
{
    public static MemoryStream write_70_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 70);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_70_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 70);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    public static MemoryStream write_70_3(Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 70);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }

    public static MemoryStream write_70_4(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 70);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }
}}
