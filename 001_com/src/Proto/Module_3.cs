/*
 * Each static method builds one outgoing module-3 message in a new MemoryStream: the byte 3, the
 * sub number, and then its arguments in parameter order. The subs are not contiguous (2, 3, 7, 8,
 * 12, 20, 40, 53 and others), and the methods are not listed in numeric order. Each call is
 * independent and returns a fresh stream.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 3: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_3
{
    public static MemoryStream write_3_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    public static MemoryStream write_3_7(String name)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 7);
        // name goes straight to writeString. Nothing here checks for null or an empty string, so
        // writeString's handling of those is what gets sent.
        proto_util.writeString(_ms, name);
        return _ms;
    }

    public static MemoryStream write_3_8(String name)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeString(_ms, name);
        return _ms;
    }

    public static MemoryStream write_3_12(String str)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 12);
        // str follows the same path as name in write_3_7 and write_3_8, so the three layouts
        // differ only in the sub byte.
        proto_util.writeString(_ms, str);
        return _ms;
    }

    // Revive: how (RoleReviveMsg_3_20 answers).
    public static MemoryStream write_3_20(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 20);
        // type is not range-checked here. Every byte value is sent as given.
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    // The pk mode asked for (RoleChangePkModeMsg_3_53 answers).
    public static MemoryStream write_3_53(Byte pkMode)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 53);
        // pkMode is passed through unvalidated as a single byte.
        proto_util.writeUByte(_ms, pkMode);
        return _ms;
    }

    // Buys vigour, paid as type says (1 ingots, 2 gold; RoleVigourBuyMsg_3_40 answers).
    public static MemoryStream write_3_40(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 40);
        // Values other than 1 and 2 are not rejected here. Whatever byte the caller supplies is
        // sent.
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_3_54()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 54);
        return _ms;
    }

    public static MemoryStream write_3_57()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 57);
        return _ms;
    }

    public static MemoryStream write_3_60()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 60);
        return _ms;
    }

    public static MemoryStream write_3_61(Boolean isRemind)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 61);
        // The flag follows the sub byte with nothing else after it.
        proto_util.writeBool(_ms, isRemind);
        return _ms;
    }

    public static MemoryStream write_3_63(List<PKeyValue64> list)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 63);
        // How the list is laid out, including its count and the form an empty list takes, is left
        // entirely to PKeyValue64.writeLoop.
        PKeyValue64.writeLoop(_ms, list);
        return _ms;
    }

    /// <summary>The other role's info (answer 3_3); layout of this client's own.</summary>
    public static MemoryStream write_3_3(UInt64 roleId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 3);
        // roleId is a UInt64 and goes through writeULong, unlike the single-byte arguments of the
        // other module-3 writers.
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }

    /// <summary>The online-hook state, 1 on, 0 off (answer 3_65); layout of this client's own.</summary>
    public static MemoryStream write_3_65(Byte state)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, 65);
        // state is not restricted to 0 or 1 here. Passing 2 sends 2.
        proto_util.writeUByte(_ms, state);
        return _ms;
    }
}}
