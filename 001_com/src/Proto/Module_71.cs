/*
 * Each static method builds one outgoing module-71 message in a new MemoryStream: the byte 71, the
 * sub number, and then its arguments in exact parameter order. Arguments are UInt32 ids or prices,
 * single bytes, or psw strings. Several subs share one layout, and only the sub byte distinguishes
 * them. The methods are independent and hold no state.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 71: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_71
{
    public static MemoryStream write_71_1(Byte tag, Byte type, Byte subType, Byte screening, Byte order, Byte job, Byte page)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 1);
        // The seven Byte arguments go out back to back in the order tag, type, subType, screening,
        // order, job, page. Each is limited to 0–255, and a caller that reorders them changes the
        // meaning on the receiving side without any error.
        proto_util.writeUByte(_ms, tag);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUByte(_ms, subType);
        proto_util.writeUByte(_ms, screening);
        proto_util.writeUByte(_ms, order);
        proto_util.writeUByte(_ms, job);
        proto_util.writeUByte(_ms, page);
        return _ms;
    }

    public static MemoryStream write_71_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    public static MemoryStream write_71_3(UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 3);
        // goodsId is the only field after the header.
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    public static MemoryStream write_71_4(UInt32 id, UInt32 price, String psw)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 4);
        // id, then price, then psw. The two UInt32 fields come first and the string last, so a
        // reader must take them in that order.
        proto_util.writeUInt(_ms, id);
        proto_util.writeUInt(_ms, price);
        // psw is written as given with writeString. It is not checked or transformed here, and
        // null or empty values are left to writeString.
        proto_util.writeString(_ms, psw);
        return _ms;
    }

    public static MemoryStream write_71_5(UInt32 itemId, String psw)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 5);
        // This is the same shape as write_71_4 without the price: itemId, then psw.
        proto_util.writeUInt(_ms, itemId);
        proto_util.writeString(_ms, psw);
        return _ms;
    }

    public static MemoryStream write_71_6(UInt32 itemId, Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUInt(_ms, itemId);
        // type comes after itemId as a single byte.
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_71_7()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 7);
        return _ms;
    }

    public static MemoryStream write_71_8()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 8);
        return _ms;
    }

    public static MemoryStream write_71_9()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 9);
        return _ms;
    }

    public static MemoryStream write_71_10(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_71_11(Byte tag, UInt32 goodsId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 11);
        // The byte tag precedes the UInt32 goodsId, which reverses the UInt32-then-Byte order used
        // by write_71_6.
        proto_util.writeUByte(_ms, tag);
        proto_util.writeUInt(_ms, goodsId);
        return _ms;
    }

    public static MemoryStream write_71_12(UInt32 id, UInt32 price, String psw)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 12);
        // This layout is byte for byte the same as write_71_4's, and only the sub byte (12 instead
        // of 4) differs. A caller choosing between them must pick the right method.
        proto_util.writeUInt(_ms, id);
        proto_util.writeUInt(_ms, price);
        proto_util.writeString(_ms, psw);
        return _ms;
    }

    public static MemoryStream write_71_20()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 20);
        return _ms;
    }

    public static MemoryStream write_71_21()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 21);
        return _ms;
    }

    public static MemoryStream write_71_22()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 22);
        return _ms;
    }

    public static MemoryStream write_71_30()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 30);
        return _ms;
    }

    public static MemoryStream write_71_31(String psw, String confirmPsw)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 31);
        // psw and confirmPsw are both sent as separate strings. Nothing here compares them, so two
        // different values are sent unchanged.
        proto_util.writeString(_ms, psw);
        proto_util.writeString(_ms, confirmPsw);
        return _ms;
    }

    public static MemoryStream write_71_32(String psw)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 32);
        proto_util.writeString(_ms, psw);
        return _ms;
    }

    public static MemoryStream write_71_33(String oldPsw, String newPsw, String confirmPsw)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 71);
        proto_util.writeUByte(_ms, 33);
        // The three strings go out in the order oldPsw, newPsw, confirmPsw, and a reader depends
        // on that order to tell them apart.
        proto_util.writeString(_ms, oldPsw);
        proto_util.writeString(_ms, newPsw);
        proto_util.writeString(_ms, confirmPsw);
        return _ms;
    }
}}
