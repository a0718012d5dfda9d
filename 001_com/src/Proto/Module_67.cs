/*
 * Each static method builds one outgoing module-67 message in a new MemoryStream: the byte 67, the
 * sub number, and at most one UInt32 argument (goodsId, treeId or boxId). Calls share nothing.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 67: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_67
{
    public static MemoryStream write_67_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 67);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_67_2(UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 67);
        proto_util.writeUByte(_ms, 2);
        // goodsId, treeId and boxId take the same UInt32 slot. The sub byte alone tells these
        // layouts apart.
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    public static MemoryStream write_67_3(UInt32 treeId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 67);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUInt(_ms, treeId);
        return _ms;
    }

    public static MemoryStream write_67_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 67);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    public static MemoryStream write_67_6(UInt32 boxId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 67);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUInt(_ms, boxId);
        return _ms;
    }
}}
