/*
 * Each static method builds one outgoing module-45 message in a new MemoryStream: the byte 45, the
 * sub number, and then its arguments in parameter order. Strings go through writeString and string
 * lists through writeLoopString. Calls are independent.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 45: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_45
{
    public static MemoryStream write_45_1(String orderData)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 45);
        proto_util.writeUByte(_ms, 1);
        // orderData is passed through untouched. It is neither trimmed nor checked for null.
        proto_util.writeString(_ms, orderData);
        return _ms;
    }

    public static MemoryStream write_45_3()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 45);
        proto_util.writeUByte(_ms, 3);
        return _ms;
    }

    public static MemoryStream write_45_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 45);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }

    public static MemoryStream write_45_6(UInt32 amount)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 45);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUInt(_ms, amount);
        return _ms;
    }

    public static MemoryStream write_45_30(String order, UInt32 money)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 45);
        proto_util.writeUByte(_ms, 30);
        // The string precedes the UInt32, so a reader must take order first and money second.
        proto_util.writeString(_ms, order);
        proto_util.writeUInt(_ms, money);
        return _ms;
    }

    public static MemoryStream write_45_31(List<String> data)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 45);
        proto_util.writeUByte(_ms, 31);
        // The list's count and item framing come from writeLoopString.
        proto_util.writeLoopString(_ms, data);
        return _ms;
    }
}}
