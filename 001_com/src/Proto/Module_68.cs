/*
 * Each static method builds one outgoing module-68 message in a new MemoryStream: the byte 68, the
 * sub number, and then its arguments in parameter order. Module_69 uses the same sub numbers with
 * similar shapes, but the layouts are not identical. No state is shared.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 68: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_68
{
    public static MemoryStream write_68_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 68);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_68_2(Boolean auto)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 68);
        proto_util.writeUByte(_ms, 2);
        // auto is a Boolean encoded by writeBool.
        proto_util.writeBool(_ms, auto);
        return _ms;
    }

    public static MemoryStream write_68_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 68);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_68_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 68);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    public static MemoryStream write_68_5(Byte skill)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 68);
        proto_util.writeUByte(_ms, 5);
        // skill is a single byte, so only 0–255 can be sent.
        proto_util.writeUByte(_ms, skill);
        return _ms;
    }

    public static MemoryStream write_68_8(Byte lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 68);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeUByte(_ms, lvl);
        return _ms;
    }

    public static MemoryStream write_68_9(Byte lvl, Byte opt)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 68);
        proto_util.writeUByte(_ms, 9);
        // This message carries two bytes, lvl then opt. Module_69's sub 9 carries only lvl, so the
        // two cannot be swapped by changing just the module byte.
        proto_util.writeUByte(_ms, lvl);
        proto_util.writeUByte(_ms, opt);
        return _ms;
    }

    public static MemoryStream write_68_10(UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 68);
        proto_util.writeUByte(_ms, 10);
        // The UInt32 goodsId follows the header. write_68_11 has the same layout and differs only
        // in the sub byte.
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    public static MemoryStream write_68_11(UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 68);
        proto_util.writeUByte(_ms, 11);
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }
}}
