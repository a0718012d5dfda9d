/*
 * Builds outgoing binary messages whose first byte is 29 on the C# path. Each static write_29_N
 * method creates a new MemoryStream, writes 29 and then its own N through proto_util.writeUByte,
 * and appends its parameters in declaration order using the proto_util writer that matches each
 * parameter's type. It then returns the stream to the caller. Before any of that, every method and
 * the constructor read their own static XLua.DelegateBridge field. When that field is non-null,
 * the call is handed to the bridge with the same arguments and the bridge's result is returned, so
 * the C# body does not run. No method touches any shared state beyond reading its own bridge
 * field, so the writers can be called in any order.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Proto
{
public class Module_29 
{
/// <summary>
/// Hotfix bridge for the constructor. When it is non-null, the new instance is passed to it. When
/// it is null, construction does nothing at all.
/// </summary>
private static XLua.DelegateBridge _c__Hotfix0_ctor;
/// <summary>
/// One bridge per writer, matched by suffix: __Hotfix0_write_29_N is read only by write_29_N. A
/// non-null bridge replaces that writer's entire body, including both header bytes, so a
/// replacement must build the complete message itself.
/// </summary>
private static XLua.DelegateBridge __Hotfix0_write_29_0;
private static XLua.DelegateBridge __Hotfix0_write_29_1;
private static XLua.DelegateBridge __Hotfix0_write_29_2;
private static XLua.DelegateBridge __Hotfix0_write_29_3;
private static XLua.DelegateBridge __Hotfix0_write_29_4;
private static XLua.DelegateBridge __Hotfix0_write_29_5;
private static XLua.DelegateBridge __Hotfix0_write_29_6;
private static XLua.DelegateBridge __Hotfix0_write_29_7;
private static XLua.DelegateBridge __Hotfix0_write_29_8;
private static XLua.DelegateBridge __Hotfix0_write_29_9;
private static XLua.DelegateBridge __Hotfix0_write_29_10;
private static XLua.DelegateBridge __Hotfix0_write_29_11;
private static XLua.DelegateBridge __Hotfix0_write_29_12;
private static XLua.DelegateBridge __Hotfix0_write_29_13;
private static XLua.DelegateBridge __Hotfix0_write_29_14;
private static XLua.DelegateBridge __Hotfix0_write_29_16;
private static XLua.DelegateBridge __Hotfix0_write_29_20;
private static XLua.DelegateBridge __Hotfix0_write_29_30;
private static XLua.DelegateBridge __Hotfix0_write_29_32;
private static XLua.DelegateBridge __Hotfix0_write_29_34;
private static XLua.DelegateBridge __Hotfix0_write_29_36;
private static XLua.DelegateBridge __Hotfix0_write_29_37;
private static XLua.DelegateBridge __Hotfix0_write_29_38;
private static XLua.DelegateBridge __Hotfix0_write_29_39;
private static XLua.DelegateBridge __Hotfix0_write_29_40;
private static XLua.DelegateBridge __Hotfix0_write_29_41;
private static XLua.DelegateBridge __Hotfix0_write_29_42;
private static XLua.DelegateBridge __Hotfix0_write_29_43;
private static XLua.DelegateBridge __Hotfix0_write_29_44;
private static XLua.DelegateBridge __Hotfix0_write_29_45;
private static XLua.DelegateBridge __Hotfix0_write_29_46;
private static XLua.DelegateBridge __Hotfix0_write_29_47;
private static XLua.DelegateBridge __Hotfix0_write_29_48;
private static XLua.DelegateBridge __Hotfix0_write_29_49;
private static XLua.DelegateBridge __Hotfix0_write_29_50;
private static XLua.DelegateBridge __Hotfix0_write_29_51;
private static XLua.DelegateBridge __Hotfix0_write_29_52;
private static XLua.DelegateBridge __Hotfix0_write_29_53;
private static XLua.DelegateBridge __Hotfix0_write_29_55;
private static XLua.DelegateBridge __Hotfix0_write_29_56;
private static XLua.DelegateBridge __Hotfix0_write_29_57;
private static XLua.DelegateBridge __Hotfix0_write_29_59;
private static XLua.DelegateBridge __Hotfix0_write_29_60;
private static XLua.DelegateBridge __Hotfix0_write_29_61;
private static XLua.DelegateBridge __Hotfix0_write_29_62;
private static XLua.DelegateBridge __Hotfix0_write_29_63;
private static XLua.DelegateBridge __Hotfix0_write_29_64;
private static XLua.DelegateBridge __Hotfix0_write_29_66;
private static XLua.DelegateBridge __Hotfix0_write_29_70;
private static XLua.DelegateBridge __Hotfix0_write_29_71;
private static XLua.DelegateBridge __Hotfix0_write_29_72;
private static XLua.DelegateBridge __Hotfix0_write_29_73;
private static XLua.DelegateBridge __Hotfix0_write_29_74;
private static XLua.DelegateBridge __Hotfix0_write_29_75;
private static XLua.DelegateBridge __Hotfix0_write_29_76;
private static XLua.DelegateBridge __Hotfix0_write_29_77;
private static XLua.DelegateBridge __Hotfix0_write_29_85;
private static XLua.DelegateBridge __Hotfix0_write_29_86;
private static XLua.DelegateBridge __Hotfix0_write_29_90;
private static XLua.DelegateBridge __Hotfix0_write_29_91;
private static XLua.DelegateBridge __Hotfix0_write_29_93;
private static XLua.DelegateBridge __Hotfix0_write_29_94;
private static XLua.DelegateBridge __Hotfix0_write_29_95;
private static XLua.DelegateBridge __Hotfix0_write_29_96;
private static XLua.DelegateBridge __Hotfix0_write_29_97;
private static XLua.DelegateBridge __Hotfix0_write_29_98;
private static XLua.DelegateBridge __Hotfix0_write_29_99;
private static XLua.DelegateBridge __Hotfix0_write_29_100;
private static XLua.DelegateBridge __Hotfix0_write_29_101;
private static XLua.DelegateBridge __Hotfix0_write_29_102;
private static XLua.DelegateBridge __Hotfix0_write_29_103;
private static XLua.DelegateBridge __Hotfix0_write_29_105;
private static XLua.DelegateBridge __Hotfix0_write_29_106;
private static XLua.DelegateBridge __Hotfix0_write_29_107;
private static XLua.DelegateBridge __Hotfix0_write_29_108;
private static XLua.DelegateBridge __Hotfix0_write_29_109;
private static XLua.DelegateBridge __Hotfix0_write_29_111;
private static XLua.DelegateBridge __Hotfix0_write_29_112;
private static XLua.DelegateBridge __Hotfix0_write_29_113;
private static XLua.DelegateBridge __Hotfix0_write_29_114;
private static XLua.DelegateBridge __Hotfix0_write_29_120;
private static XLua.DelegateBridge __Hotfix0_write_29_121;
private static XLua.DelegateBridge __Hotfix0_write_29_122;
private static XLua.DelegateBridge __Hotfix0_write_29_123;
private static XLua.DelegateBridge __Hotfix0_write_29_124;
private static XLua.DelegateBridge __Hotfix0_write_29_125;

/// <summary>
/// There are no instance fields and every writer is static, so an instance holds nothing and
/// nothing needs an instance to be created first.
/// </summary>
public Module_29()
{
    // The static field is copied into a local before the null test, so the test and the call use
    // the same delegate even if the field is reassigned in between.
    XLua.DelegateBridge __gen_delegate = _c__Hotfix0_ctor;
    // With no bridge set, the constructor ends here with no effect.
    if (__gen_delegate != null)
	{
        __gen_delegate.__Gen_Delegate_Imp16(this);
    }
}

/// <summary>
/// Header-only message: the stream holds 29 followed by 0. Every parameterless writer in this class
/// routes its hotfix through __Gen_Delegate_Imp1567, because the bridge method used follows the
/// parameter shape rather than the message number.
/// </summary>
public static System.IO.MemoryStream write_29_0()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_0;
    if (__gen_delegate != null)
	{
        // Returning here skips the allocation and both header writes below; whatever stream the
        // bridge produces goes back to the caller unchanged.
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    // A fresh stream per call means two messages never share a buffer; the caller owns the
    // returned stream and decides when to dispose it.
    MemoryStream stream = new MemoryStream();
    // The 29 must be written before the message number; every writer here writes these two bytes
    // in this order before any payload.
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 0);
    // The stream is returned without being closed and without this method touching its Position.
    return stream;
}

/// <summary>
/// The payload is one byte, so its type limits day to 0–255. For day = 7 the stream receives 29, 1,
/// 7 in that order. Every single-byte writer here shares __Gen_Delegate_Imp1573 for the hotfix
/// path.
/// </summary>
public static System.IO.MemoryStream write_29_1(byte day)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_1;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(day);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 1);
    // The payload goes after the header; writing it first would put day where the module byte is
    // expected.
    proto_util.writeUByte(stream, day);
    return stream;
}

/// <summary>
/// The only writer that pairs a ushort with a string. type goes first through writeUShort and card
/// follows through writeString, so swapping the calls would change the layout. This method applies
/// no null or length check to card; its encoding is left entirely to writeString.
/// </summary>
public static System.IO.MemoryStream write_29_2(ushort type, string card)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_2;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1625(type, card);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 2);
    proto_util.writeUShort(stream, type);
    proto_util.writeString(stream, card);
    return stream;
}

/// <summary>
/// Header-only: the returned stream carries 29 then 3 and nothing more.
/// </summary>
public static System.IO.MemoryStream write_29_3()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_3;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 3);
    return stream;
}

/// <summary>
/// Header-only: 29 followed by 4, with no payload.
/// </summary>
public static System.IO.MemoryStream write_29_4()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_4;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 4);
    return stream;
}

/// <summary>
/// Header-only: 29 followed by 5.
/// </summary>
public static System.IO.MemoryStream write_29_5()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_5;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 5);
    return stream;
}

/// <summary>
/// A caller holding an int must cast it to byte. An unchecked cast of 260 yields 4, so 29, 6, 4
/// would be written.
/// </summary>
public static System.IO.MemoryStream write_29_6(byte type)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_6;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(type);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 6);
    proto_util.writeUByte(stream, type);
    return stream;
}

/// <summary>
/// Header-only: 29 then 7.
/// </summary>
public static System.IO.MemoryStream write_29_7()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_7;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 7);
    return stream;
}

/// <summary>
/// Same shape as write_29_6 and write_29_10; only the second byte, 8 here, tells these messages
/// apart.
/// </summary>
public static System.IO.MemoryStream write_29_8(byte type)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_8;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(type);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 8);
    proto_util.writeUByte(stream, type);
    return stream;
}

/// <summary>
/// Header-only: 29 then 9.
/// </summary>
public static System.IO.MemoryStream write_29_9()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_9;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 9);
    return stream;
}

/// <summary>
/// For type = 2 the output is 29, 10, 2; the value is not range-checked beyond what the byte type
/// allows.
/// </summary>
public static System.IO.MemoryStream write_29_10(byte type)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_10;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(type);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 10);
    proto_util.writeUByte(stream, type);
    return stream;
}

/// <summary>
/// Header-only: 29 then 11.
/// </summary>
public static System.IO.MemoryStream write_29_11()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_11;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 11);
    return stream;
}

/// <summary>
/// A ushort payload in the range 0–65535. For id = 1200 the stream gets 29, 12 and then 1200 as
/// encoded by writeUShort. Every writer whose only parameter is a ushort uses
/// __Gen_Delegate_Imp1572 for the hotfix path.
/// </summary>
public static System.IO.MemoryStream write_29_12(ushort id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_12;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1572(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 12);
    proto_util.writeUShort(stream, id);
    return stream;
}

/// <summary>
/// Layout identical to write_29_12; the message byte 13 is the only difference between them, so the
/// two must not be merged.
/// </summary>
public static System.IO.MemoryStream write_29_13(ushort id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_13;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1572(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 13);
    proto_util.writeUShort(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 14.
/// </summary>
public static System.IO.MemoryStream write_29_14()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_14;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 14);
    return stream;
}

/// <summary>
/// Writes a uint and then a byte. For id = 5001 and index = 2, the sequence is 29, 16,
/// writeUInt(5001), writeUByte(2). The writers taking a uint and then a byte (16, 32, 44, 57, 98,
/// 99, 101) all pass the pair to __Gen_Delegate_Imp1576 in this same order.
/// </summary>
public static System.IO.MemoryStream write_29_16(uint id, byte index)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_16;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1576(id, index);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 16);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, index);
    return stream;
}

/// <summary>
/// Header-only: 29 then 20.
/// </summary>
public static System.IO.MemoryStream write_29_20()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_20;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 20);
    return stream;
}

/// <summary>
/// Header-only: 29 then 30.
/// </summary>
public static System.IO.MemoryStream write_29_30()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_30;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 30);
    return stream;
}

/// <summary>
/// Same uint-then-byte layout as write_29_16, differing only in message byte 32.
/// </summary>
public static System.IO.MemoryStream write_29_32(uint id, byte index)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_32;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1576(id, index);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 32);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, index);
    return stream;
}

/// <summary>
/// Header-only: 29 then 34.
/// </summary>
public static System.IO.MemoryStream write_29_34()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_34;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 34);
    return stream;
}

/// <summary>
/// A single uint payload; writers shaped like this use __Gen_Delegate_Imp1581. A negative int cast
/// unchecked to uint wraps around, for example -1 becomes 4294967295, and that value is what
/// reaches writeUInt.
/// </summary>
public static System.IO.MemoryStream write_29_36(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_36;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 36);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// One byte after the header. type = 0 gives 29, 37, 0.
/// </summary>
public static System.IO.MemoryStream write_29_37(byte type)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_37;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(type);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 37);
    proto_util.writeUByte(stream, type);
    return stream;
}

/// <summary>
/// A uint id after 29 and 38; the payload layout matches write_29_36.
/// </summary>
public static System.IO.MemoryStream write_29_38(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_38;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 38);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 39.
/// </summary>
public static System.IO.MemoryStream write_29_39()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_39;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 39);
    return stream;
}

/// <summary>
/// Byte payload after 29, 40; values above 255 cannot be passed without a cast that truncates them.
/// </summary>
public static System.IO.MemoryStream write_29_40(byte type)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_40;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(type);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 40);
    proto_util.writeUByte(stream, type);
    return stream;
}

/// <summary>
/// Header-only: 29 then 41.
/// </summary>
public static System.IO.MemoryStream write_29_41()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_41;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 41);
    return stream;
}

/// <summary>
/// Unlike the byte-typed type parameters of write_29_37 and write_29_40, type here is a uint
/// written with writeUInt. The payload width therefore differs even though the parameter name is
/// the same.
/// </summary>
public static System.IO.MemoryStream write_29_42(uint type)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_42;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(type);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 42);
    proto_util.writeUInt(stream, type);
    return stream;
}

/// <summary>
/// Header-only: 29 then 43.
/// </summary>
public static System.IO.MemoryStream write_29_43()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_43;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 43);
    return stream;
}

/// <summary>
/// day is a byte here but a ushort in write_29_109, so the same name is encoded by different
/// writers. For id = 9 and day = 3 the output is 29, 44, writeUInt(9), writeUByte(3).
/// </summary>
public static System.IO.MemoryStream write_29_44(uint id, byte day)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_44;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1576(id, day);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 44);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, day);
    return stream;
}

/// <summary>
/// A uint id after 29 and 45.
/// </summary>
public static System.IO.MemoryStream write_29_45(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_45;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 45);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// A uint id after 29 and 46; the layout matches write_29_45.
/// </summary>
public static System.IO.MemoryStream write_29_46(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_46;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 46);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 47.
/// </summary>
public static System.IO.MemoryStream write_29_47()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_47;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 47);
    return stream;
}

/// <summary>
/// The only list payload in this class. The whole List&lt;string&gt; is handed to
/// proto_util.writeLoopString after the header, exactly as passed. How its count, order and any
/// null entries are encoded is decided there. The hotfix path carries the list through
/// __Gen_Delegate_Imp1563.
/// </summary>
public static System.IO.MemoryStream write_29_48(System.Collections.Generic.List<string> fbUidList)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_48;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1563(fbUidList);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 48);
    proto_util.writeLoopString(stream, fbUidList);
    return stream;
}

/// <summary>
/// Header-only: 29 then 49.
/// </summary>
public static System.IO.MemoryStream write_29_49()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_49;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 49);
    return stream;
}

/// <summary>
/// A ushort id after 29 and 50; for id = 65535 the largest ushort is written.
/// </summary>
public static System.IO.MemoryStream write_29_50(ushort id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_50;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1572(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 50);
    proto_util.writeUShort(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 51.
/// </summary>
public static System.IO.MemoryStream write_29_51()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_51;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 51);
    return stream;
}

/// <summary>
/// Header-only: 29 then 52.
/// </summary>
public static System.IO.MemoryStream write_29_52()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_52;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 52);
    return stream;
}

/// <summary>
/// Header-only: 29 then 53.
/// </summary>
public static System.IO.MemoryStream write_29_53()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_53;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 53);
    return stream;
}

/// <summary>
/// Header-only: 29 then 55.
/// </summary>
public static System.IO.MemoryStream write_29_55()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_55;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 55);
    return stream;
}

/// <summary>
/// Header-only: 29 then 56.
/// </summary>
public static System.IO.MemoryStream write_29_56()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_56;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 56);
    return stream;
}

/// <summary>
/// Writes id as a uint and then pos as a byte, so pos is limited to 0–255.
/// </summary>
public static System.IO.MemoryStream write_29_57(uint id, byte pos)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_57;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1576(id, pos);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 57);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, pos);
    return stream;
}

/// <summary>
/// Header-only: 29 then 59.
/// </summary>
public static System.IO.MemoryStream write_29_59()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_59;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 59);
    return stream;
}

/// <summary>
/// Three fields in parameter order. For id = 10, day = 3 and type = 1 the stream gets 29, 60,
/// writeUInt(10), writeUByte(3), writeUByte(1). The hotfix receives the same three values through
/// __Gen_Delegate_Imp1592.
/// </summary>
public static System.IO.MemoryStream write_29_60(uint id, byte day, byte type)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_60;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1592(id, day, type);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 60);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, day);
    proto_util.writeUByte(stream, type);
    return stream;
}

/// <summary>
/// Header-only: 29 then 61.
/// </summary>
public static System.IO.MemoryStream write_29_61()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_61;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 61);
    return stream;
}

/// <summary>
/// A uint id after 29 and 62.
/// </summary>
public static System.IO.MemoryStream write_29_62(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_62;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 62);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 63.
/// </summary>
public static System.IO.MemoryStream write_29_63()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_63;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 63);
    return stream;
}

/// <summary>
/// A ushort id after 29 and 64.
/// </summary>
public static System.IO.MemoryStream write_29_64(ushort id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_64;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1572(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 64);
    proto_util.writeUShort(stream, id);
    return stream;
}

/// <summary>
/// One byte, days, after 29 and 66; a count of 300 would not fit without truncation.
/// </summary>
public static System.IO.MemoryStream write_29_66(byte days)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_66;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(days);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 66);
    proto_util.writeUByte(stream, days);
    return stream;
}

/// <summary>
/// Header-only: 29 then 70.
/// </summary>
public static System.IO.MemoryStream write_29_70()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_70;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 70);
    return stream;
}

/// <summary>
/// Two uints back to back. Because both have the same type, swapping the arguments at a call site
/// still compiles but puts each value in the other's slot. This writer shares
/// __Gen_Delegate_Imp1590 with write_29_121.
/// </summary>
public static System.IO.MemoryStream write_29_71(uint id, uint index)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_71;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1590(id, index);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 71);
    proto_util.writeUInt(stream, id);
    proto_util.writeUInt(stream, index);
    return stream;
}

/// <summary>
/// Header-only: 29 then 72.
/// </summary>
public static System.IO.MemoryStream write_29_72()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_72;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 72);
    return stream;
}

/// <summary>
/// A uint id after 29 and 73.
/// </summary>
public static System.IO.MemoryStream write_29_73(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_73;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 73);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 74.
/// </summary>
public static System.IO.MemoryStream write_29_74()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_74;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 74);
    return stream;
}

/// <summary>
/// Writes uint, byte, uint in that order. For id = 4, type = 1 and index = 20 the output is 29, 75,
/// writeUInt(4), writeUByte(1), writeUInt(20). It shares __Gen_Delegate_Imp1608 with write_29_125,
/// which has the same shape.
/// </summary>
public static System.IO.MemoryStream write_29_75(uint id, byte type, uint index)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_75;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1608(id, type, index);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 75);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, type);
    proto_util.writeUInt(stream, index);
    return stream;
}

/// <summary>
/// Header-only: 29 then 76.
/// </summary>
public static System.IO.MemoryStream write_29_76()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_76;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 76);
    return stream;
}

/// <summary>
/// id is a byte here, unlike the ushort and uint ids elsewhere, so only 0–255 can be sent.
/// </summary>
public static System.IO.MemoryStream write_29_77(byte id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_77;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 77);
    proto_util.writeUByte(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 85.
/// </summary>
public static System.IO.MemoryStream write_29_85()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_85;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 85);
    return stream;
}

/// <summary>
/// A ushort id after 29 and 86.
/// </summary>
public static System.IO.MemoryStream write_29_86(ushort id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_86;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1572(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 86);
    proto_util.writeUShort(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 90.
/// </summary>
public static System.IO.MemoryStream write_29_90()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_90;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 90);
    return stream;
}

/// <summary>
/// A ushort id after 29 and 91.
/// </summary>
public static System.IO.MemoryStream write_29_91(ushort id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_91;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1572(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 91);
    proto_util.writeUShort(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 93.
/// </summary>
public static System.IO.MemoryStream write_29_93()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_93;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 93);
    return stream;
}

/// <summary>
/// A uint id after 29 and 94.
/// </summary>
public static System.IO.MemoryStream write_29_94(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_94;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 94);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// A uint id after 29 and 95; the layout matches write_29_94.
/// </summary>
public static System.IO.MemoryStream write_29_95(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_95;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 95);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 96.
/// </summary>
public static System.IO.MemoryStream write_29_96()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_96;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 96);
    return stream;
}

/// <summary>
/// A uint id after 29 and 97.
/// </summary>
public static System.IO.MemoryStream write_29_97(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_97;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 97);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// times is a byte, capped at 255 by its type; id = 2 with times = 10 gives 29, 98, writeUInt(2),
/// writeUByte(10).
/// </summary>
public static System.IO.MemoryStream write_29_98(uint id, byte times)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_98;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1576(id, times);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 98);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, times);
    return stream;
}

/// <summary>
/// Writes the uint id and then the byte page; page values above 255 would need a truncating cast.
/// </summary>
public static System.IO.MemoryStream write_29_99(uint id, byte page)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_99;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1576(id, page);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 99);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, page);
    return stream;
}

/// <summary>
/// Header-only: 29 then 100.
/// </summary>
public static System.IO.MemoryStream write_29_100()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_100;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 100);
    return stream;
}

/// <summary>
/// Uint then byte after 29 and 101, the same layout as write_29_16.
/// </summary>
public static System.IO.MemoryStream write_29_101(uint id, byte index)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_101;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1576(id, index);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 101);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, index);
    return stream;
}

/// <summary>
/// Header-only: 29 then 102.
/// </summary>
public static System.IO.MemoryStream write_29_102()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_102;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 102);
    return stream;
}

/// <summary>
/// Header-only: 29 then 103.
/// </summary>
public static System.IO.MemoryStream write_29_103()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_103;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 103);
    return stream;
}

/// <summary>
/// Header-only: 29 then 105.
/// </summary>
public static System.IO.MemoryStream write_29_105()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_105;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 105);
    return stream;
}

/// <summary>
/// A ushort id after 29 and 106.
/// </summary>
public static System.IO.MemoryStream write_29_106(ushort id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_106;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1572(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 106);
    proto_util.writeUShort(stream, id);
    return stream;
}

/// <summary>
/// A ushort id after 29 and 107.
/// </summary>
public static System.IO.MemoryStream write_29_107(ushort id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_107;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1572(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 107);
    proto_util.writeUShort(stream, id);
    return stream;
}

/// <summary>
/// A ushort id after 29 and 108.
/// </summary>
public static System.IO.MemoryStream write_29_108(ushort id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_108;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1572(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 108);
    proto_util.writeUShort(stream, id);
    return stream;
}

/// <summary>
/// The only uint-plus-ushort writer, using __Gen_Delegate_Imp1626 for the hotfix path. day is a
/// ushort here, so values up to 65535 fit; for id = 1 and day = 400 the output is 29, 109,
/// writeUInt(1), writeUShort(400).
/// </summary>
public static System.IO.MemoryStream write_29_109(uint id, ushort day)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_109;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1626(id, day);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 109);
    proto_util.writeUInt(stream, id);
    proto_util.writeUShort(stream, day);
    return stream;
}

/// <summary>
/// Header-only: 29 then 111.
/// </summary>
public static System.IO.MemoryStream write_29_111()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_111;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 111);
    return stream;
}

/// <summary>
/// One byte id after 29 and 112.
/// </summary>
public static System.IO.MemoryStream write_29_112(byte id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_112;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 112);
    proto_util.writeUByte(stream, id);
    return stream;
}

/// <summary>
/// One byte id after 29 and 113, the same layout as write_29_112.
/// </summary>
public static System.IO.MemoryStream write_29_113(byte id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_113;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1573(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 113);
    proto_util.writeUByte(stream, id);
    return stream;
}

/// <summary>
/// A uint id after 29 and 114.
/// </summary>
public static System.IO.MemoryStream write_29_114(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_114;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 114);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 120.
/// </summary>
public static System.IO.MemoryStream write_29_120()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_120;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 120);
    return stream;
}

/// <summary>
/// Two uints, id then price; a swapped call still compiles, so the argument order must be kept by
/// the caller. For id = 3 and price = 150 the output is 29, 121, writeUInt(3), writeUInt(150).
/// </summary>
public static System.IO.MemoryStream write_29_121(uint id, uint price)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_121;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1590(id, price);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 121);
    proto_util.writeUInt(stream, id);
    proto_util.writeUInt(stream, price);
    return stream;
}

/// <summary>
/// A uint id after 29 and 122.
/// </summary>
public static System.IO.MemoryStream write_29_122(uint id)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_122;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1581(id);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 122);
    proto_util.writeUInt(stream, id);
    return stream;
}

/// <summary>
/// Header-only: 29 then 123.
/// </summary>
public static System.IO.MemoryStream write_29_123()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_123;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 123);
    return stream;
}

/// <summary>
/// Header-only: 29 then 124.
/// </summary>
public static System.IO.MemoryStream write_29_124()
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_124;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1567();
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 124);
    return stream;
}

/// <summary>
/// Writes uint, byte, uint like write_29_75, with count written last. For id = 7, index = 0 and
/// count = 5 the stream gets 29, 125, writeUInt(7), writeUByte(0), writeUInt(5).
/// </summary>
public static System.IO.MemoryStream write_29_125(uint id, byte index, uint count)
{
    XLua.DelegateBridge __gen_delegate = __Hotfix0_write_29_125;
    if (__gen_delegate != null)
	{
        return __gen_delegate.__Gen_Delegate_Imp1608(id, index, count);
    }
    MemoryStream stream = new MemoryStream();
    proto_util.writeUByte(stream, 29);
    proto_util.writeUByte(stream, 125);
    proto_util.writeUInt(stream, id);
    proto_util.writeUByte(stream, index);
    proto_util.writeUInt(stream, count);
    return stream;
}
}
}
