/*
 * Each static method builds one outgoing module-69 message in a new MemoryStream: the byte 69, the
 * sub number, and then its arguments in parameter order. Subs 1 to 11 follow the shapes in
 * Module_68 except sub 9, and subs 12 and 13 are header-only. Every call is independent.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 69: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_69
{
    public static MemoryStream write_69_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_69_2(Boolean auto)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 2);
        // auto is passed to writeBool, which alone decides how true and false are encoded.
        proto_util.writeBool(_ms, auto);
        return _ms;
    }

    public static MemoryStream write_69_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_69_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    public static MemoryStream write_69_5(Byte skill)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUByte(_ms, skill);
        return _ms;
    }

    public static MemoryStream write_69_8(Byte lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeUByte(_ms, lvl);
        return _ms;
    }

    public static MemoryStream write_69_9(Byte lvl)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 9);
        // Only lvl follows the header here. Module_68's sub 9 also writes opt, so its message is
        // one byte longer.
        proto_util.writeUByte(_ms, lvl);
        return _ms;
    }

    public static MemoryStream write_69_10(UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 10);
        // goodsId is a UInt32. Subs 10 and 11 share this layout and differ only in the sub byte.
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    public static MemoryStream write_69_11(UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 11);
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    public static MemoryStream write_69_12()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        // Subs 12 and 13 have no equivalent in Module_68 and send only the two header bytes.
        proto_util.writeUByte(_ms, 12);
        return _ms;
    }

    public static MemoryStream write_69_13()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 69);
        proto_util.writeUByte(_ms, 13);
        return _ms;
    }
}}
