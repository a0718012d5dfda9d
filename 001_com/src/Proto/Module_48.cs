/*
 * Builds module 48 messages: each method writes byte 48, its sub-command byte and any argument
 * into a new MemoryStream that it returns.
 */
namespace Proto
{
using System;
using System.IO;
using PCustomDataType;

public class Module_48
{

    public static MemoryStream write_48_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 48);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_48_3(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 48);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

}}
