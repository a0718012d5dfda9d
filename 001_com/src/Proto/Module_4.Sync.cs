namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Module 4's messages that keep the scene in step with the server: the moves of the hero, his
/// pets, elf and followers, and the deaths of the hero and of the monsters the client fights.
/// Each mirrors the layout of its answer, without the id the server knows from the sender.
/// </summary>
public partial class Module_4
{
    private static MemoryStream Head(byte sub)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUByte(_ms, sub);
        return _ms;
    }

    /// <summary>The hero's move: the tiles he walks through (answer 4_18).</summary>
    public static MemoryStream write_4_18(List<PPath> paths)
    {
        MemoryStream _ms = Head(18);
        PPath.writeLoop(_ms, paths);
        return _ms;
    }

    /// <summary>The hero stands on a new tile (answer 4_6).</summary>
    public static MemoryStream write_4_6(UInt16 x, UInt16 y)
    {
        MemoryStream _ms = Head(6);
        proto_util.writeUShort(_ms, x);
        proto_util.writeUShort(_ms, y);
        return _ms;
    }

    /// <summary>A pet of the hero is at x, y (hundredths), jumped there or walked (answer 4_23).</summary>
    public static MemoryStream write_4_23(UInt64 id, Boolean isJump, UInt16 x, UInt16 y)
    {
        MemoryStream _ms = Head(23);
        proto_util.writeULong(_ms, id);
        proto_util.writeBool(_ms, isJump);
        proto_util.writeUShort(_ms, x);
        proto_util.writeUShort(_ms, y);
        return _ms;
    }

    /// <summary>The hero's elf stands on a new tile (answer 4_45).</summary>
    public static MemoryStream write_4_45(UInt16 x, UInt16 y)
    {
        MemoryStream _ms = Head(45);
        proto_util.writeUShort(_ms, x);
        proto_util.writeUShort(_ms, y);
        return _ms;
    }

    /// <summary>The hero's elf walks these tiles (answer 4_46).</summary>
    public static MemoryStream write_4_46(List<PPath> paths)
    {
        MemoryStream _ms = Head(46);
        PPath.writeLoop(_ms, paths);
        return _ms;
    }

    /// <summary>The hero's follower (his one fight spirit) walks these tiles (answer 4_52).</summary>
    public static MemoryStream write_4_52(List<PPath> paths)
    {
        MemoryStream _ms = Head(52);
        PPath.writeLoop(_ms, paths);
        return _ms;
    }

    /// <summary>The hero takes the map element (a buff lying on the map) he stands on (answer 4_28: a code and the element).</summary>
    public static MemoryStream write_4_28(UInt32 id)
    {
        MemoryStream _ms = Head(28);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    /// <summary>The hero has died (answer 4_13).</summary>
    public static MemoryStream write_4_13(UInt64 id)
    {
        MemoryStream _ms = Head(13);
        proto_util.writeULong(_ms, id);
        return _ms;
    }

    /// <summary>
    /// A monster the client fights has died: how (dieType), on which tile, the goods it dropped
    /// and the hp each of the hero's pets had left (answer 4_12).
    /// </summary>
    public static MemoryStream write_4_12(UInt32 id, Byte dieType, UInt16 x, UInt16 y, List<PGoodsSimple> goods, List<PKeyValue64> pets)
    {
        MemoryStream _ms = Head(12);
        proto_util.writeUInt(_ms, id);
        proto_util.writeUByte(_ms, dieType);
        proto_util.writeUShort(_ms, x);
        proto_util.writeUShort(_ms, y);
        PGoodsSimple.writeLoop(_ms, goods);
        proto_util.writeShort(_ms, (short) pets.Count);
        foreach (PKeyValue64 pet in pets)
        {
            pet.write(_ms);
        }
        return _ms;
    }
}}
