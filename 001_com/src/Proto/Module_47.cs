/*
 * Builds outgoing module 47 messages, each in a new MemoryStream handed to the caller. Every
 * method writes the module byte 47, then its own sub-command byte, then its arguments in parameter
 * order through proto_util. The methods share no state, so they can be called in any order.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

public class Module_47
{

    public static MemoryStream write_47_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 47);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_47_2(UInt16 id, Byte betRate, List<UInt32> bossList)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 47);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUShort(_ms, id);
        proto_util.writeUByte(_ms, betRate);
        // The list follows the two fixed fields, and its on-wire form is decided by writeLoopUInt.
        proto_util.writeLoopUInt(_ms, bossList);
        return _ms;
    }

    public static MemoryStream write_47_5(UInt16 id, Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 47);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUShort(_ms, id);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_47_6(UInt16 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 47);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUShort(_ms, id);
        return _ms;
    }

}}
