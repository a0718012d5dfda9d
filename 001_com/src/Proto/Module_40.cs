/*
 * Each static method builds one outgoing module-40 message in a new MemoryStream: the byte 40, the
 * sub number, and then its arguments in parameter order. write_40_2 and write_40_3 mix scalar
 * fields with a list, and each list is serialised by its element type's writeLoop. The methods
 * share no state.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 40: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_40
{
    public static MemoryStream write_40_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 40);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    public static MemoryStream write_40_2(UInt32 adventureId, List<PTrumpSet> trumpSets)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 40);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUInt(_ms, adventureId);
        // The trump-set list comes after adventureId. Its encoding belongs to PTrumpSet.writeLoop.
        PTrumpSet.writeLoop(_ms, trumpSets);
        return _ms;
    }

    public static MemoryStream write_40_3(Byte result, UInt16 time, UInt32 hpRate, List<PAdventurePet> petHpRate)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 40);
        proto_util.writeUByte(_ms, 3);
        // The order result, time, hpRate, pet list is the wire order. time is a UInt16, so it
        // cannot exceed 65535.
        proto_util.writeUByte(_ms, result);
        proto_util.writeUShort(_ms, time);
        proto_util.writeUInt(_ms, hpRate);
        // The parameter is named petHpRate, but it is a list of PAdventurePet, and
        // PAdventurePet.writeLoop decides what each element contributes.
        PAdventurePet.writeLoop(_ms, petHpRate);
        return _ms;
    }

    public static MemoryStream write_40_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 40);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    public static MemoryStream write_40_5(UInt32 adventureId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 40);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUInt(_ms, adventureId);
        return _ms;
    }

    public static MemoryStream write_40_6(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 40);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_40_7()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 40);
        proto_util.writeUByte(_ms, 7);
        return _ms;
    }
}}
