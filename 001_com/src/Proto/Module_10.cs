/*
 * Each builder starts a new MemoryStream, writes module byte 10 and its sub byte, then writes the
 * arguments in parameter order. It returns the stream without rewinding it. By the module * 256 +
 * sub rule, write_10_10 maps to 2570, the id that ChatBasicInfoReqMsg_10_10 reports. Subs 1 and 2
 * share the same tail of content, sound key, sound length and goods list, and differ only in their
 * leading field.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 10: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_10
{
    /// <summary>
    /// The payload is the same as write_10_2's, except that the first field is the chatType byte
    /// instead of a role id.
    /// </summary>
    public static MemoryStream write_10_1(Byte chatType, String content, String soundKey, Byte soundLen, List<PChatGoods> goods)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 1);
        proto_util.writeUByte(_ms, chatType);
        proto_util.writeString(_ms, content);
        proto_util.writeString(_ms, soundKey);
        proto_util.writeUByte(_ms, soundLen);
        PChatGoods.writeLoop(_ms, goods);
        return _ms;
    }

    /// <summary>
    /// The target roleId takes the place of write_10_1's chatType. Everything after it is written
    /// identically.
    /// </summary>
    public static MemoryStream write_10_2(UInt64 roleId, String content, String soundKey, Byte soundLen, List<PChatGoods> goods)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeULong(_ms, roleId);
        proto_util.writeString(_ms, content);
        proto_util.writeString(_ms, soundKey);
        proto_util.writeUByte(_ms, soundLen);
        PChatGoods.writeLoop(_ms, goods);
        return _ms;
    }

    public static MemoryStream write_10_10(UInt64 roleId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 10);
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }

    public static MemoryStream write_10_21(Byte chatType)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 21);
        proto_util.writeUByte(_ms, chatType);
        return _ms;
    }

    /// <summary>
    /// Sub 22 takes no arguments, so the stream holds only the module byte 10 and the sub byte 22.
    /// </summary>
    public static MemoryStream write_10_22()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 22);
        return _ms;
    }

    /// <summary>
    /// The id precedes the text, so a reader gets the role id before the string.
    /// </summary>
    public static MemoryStream write_10_31(UInt64 roleId, String text)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 31);
        proto_util.writeULong(_ms, roleId);
        proto_util.writeString(_ms, text);
        return _ms;
    }

    public static MemoryStream write_10_35()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 35);
        return _ms;
    }

    public static MemoryStream write_10_36(UInt64 roleId, String roleName)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 36);
        proto_util.writeULong(_ms, roleId);
        proto_util.writeString(_ms, roleName);
        return _ms;
    }

    public static MemoryStream write_10_37(UInt64 roleId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 37);
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }

    /// <summary>
    /// chatType comes first and uses the same byte form as in write_10_1 and write_10_21, followed
    /// by goodsId.
    /// </summary>
    public static MemoryStream write_10_50(Byte chatType, UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 50);
        proto_util.writeUByte(_ms, chatType);
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    /// <summary>
    /// The order is roleId, then type, then id. Reordering the parameters means reordering these
    /// writes too, or the receiver reads the fields in the wrong places.
    /// </summary>
    public static MemoryStream write_10_52(UInt64 roleId, Byte type, UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, 52);
        proto_util.writeULong(_ms, roleId);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }
}}
