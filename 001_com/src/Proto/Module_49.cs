/*
 * Builds outgoing module 49 messages, each in a new MemoryStream that the caller receives and
 * owns. Every method writes the module byte 49 first and its sub-command byte second, then its
 * arguments in parameter order, so the sequence of writes is the message layout. The methods keep
 * no state and do not depend on one another, so call order is free.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

public class Module_49
{

    public static MemoryStream write_49_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    /// <summary>
    /// type, a single byte, precedes mapId. Swapping the two writes would shift mapId by one byte
    /// and change the message.
    /// </summary>
    public static MemoryStream write_49_2(Byte type, UInt32 mapId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUInt(_ms, mapId);
        return _ms;
    }

    public static MemoryStream write_49_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    /// <summary>
    /// Same payload as write_49_22, a single UInt mapId. Only the sub-command byte, 11 or 22, tells
    /// the two apart.
    /// </summary>
    public static MemoryStream write_49_11(UInt32 mapId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 11);
        proto_util.writeUInt(_ms, mapId);
        return _ms;
    }

    /// <summary>
    /// roleId is the only 64-bit field in this module and goes through writeULong.
    /// </summary>
    public static MemoryStream write_49_15(UInt64 roleId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 15);
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }

    public static MemoryStream write_49_16()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 16);
        return _ms;
    }

    public static MemoryStream write_49_20(Byte result)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 20);
        proto_util.writeUByte(_ms, result);
        return _ms;
    }

    /// <summary>
    /// Element encoding belongs to PMemberDamage.writeLoop, so a change to that type's layout
    /// changes this message too.
    /// </summary>
    public static MemoryStream write_49_21(List<PMemberDamage> list)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 21);
        PMemberDamage.writeLoop(_ms, list);
        return _ms;
    }

    public static MemoryStream write_49_22(UInt32 mapId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 22);
        proto_util.writeUInt(_ms, mapId);
        return _ms;
    }

    /// <summary>
    /// This method and the three after it send only the two header bytes, with no payload.
    /// </summary>
    public static MemoryStream write_49_24()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 24);
        return _ms;
    }

    public static MemoryStream write_49_28()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 28);
        return _ms;
    }

    public static MemoryStream write_49_29()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 29);
        return _ms;
    }

    public static MemoryStream write_49_30()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 49);
        proto_util.writeUByte(_ms, 30);
        return _ms;
    }

}}
