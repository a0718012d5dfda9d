/*
 * Each static method builds one outgoing module-125 message in a new MemoryStream: the byte 125,
 * the sub number, and then any arguments in parameter order. The layouts copy those in Module_124
 * sub for sub, and only the leading module byte differs. No state is shared between calls, and
 * each returned stream belongs to its caller.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 125: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_125
{
    public static MemoryStream write_125_1()
    {
        MemoryStream _ms = new MemoryStream();
        // This first byte is the only thing that separates these messages from the Module_124
        // message with the same sub. A method copied between the two classes must have this byte
        // changed, or it will build the other module's message.
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_125_2(UInt32 lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUInt(_ms, lvl);
        return _ms;
    }

    public static MemoryStream write_125_3(Boolean isAutoBuy)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 3);
        // The bool is handed to writeBool, which alone decides how true and false are encoded.
        proto_util.writeBool(_ms, isAutoBuy);
        return _ms;
    }

    public static MemoryStream write_125_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    public static MemoryStream write_125_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }

    public static MemoryStream write_125_7(Byte lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 7);
        // lvl is a Byte here, 0–255, while write_125_2 takes a UInt32 lvl.
        proto_util.writeUByte(_ms, lvl);
        return _ms;
    }

    public static MemoryStream write_125_8(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_125_9(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 9);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_125_10()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 10);
        return _ms;
    }

    public static MemoryStream write_125_11(Byte pos)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 125);
        proto_util.writeUByte(_ms, 11);
        // pos is written unchecked. Any value from 0 to 255 goes out as given.
        proto_util.writeUByte(_ms, pos);
        return _ms;
    }
}}
