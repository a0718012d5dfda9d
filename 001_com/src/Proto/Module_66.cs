/*
 * Each static method builds one outgoing module-66 message in a new MemoryStream: the byte 66, the
 * sub number, and then its arguments in parameter order. Most messages start with a UInt32 id and
 * add a byte, a bool or a PKeyValue list after it. The methods are stateless and independent.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 66: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_66
{
    public static MemoryStream write_66_1(Byte type)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 66);
        proto_util.writeUByte(_ms, 1);
        proto_util.writeUByte(_ms, type);
        return _ms;
    }

    public static MemoryStream write_66_2(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 66);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_66_3(UInt32 id, Byte grade)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 66);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUInt(_ms, id);
        // grade follows id as a single byte, limited to 0–255.
        proto_util.writeUByte(_ms, grade);
        return _ms;
    }

    public static MemoryStream write_66_4(UInt32 id, List<PKeyValue> listGoods)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 66);
        proto_util.writeUByte(_ms, 4);
        proto_util.writeUInt(_ms, id);
        // The goods list comes after id. Its count and entries are encoded by PKeyValue.writeLoop,
        // including the case of an empty list.
        PKeyValue.writeLoop(_ms, listGoods);
        return _ms;
    }

    public static MemoryStream write_66_5(UInt32 id, Boolean isAuto)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 66);
        proto_util.writeUByte(_ms, 5);
        proto_util.writeUInt(_ms, id);
        // isAuto is a Boolean written with writeBool, while write_66_7 takes its flags as raw
        // Bytes.
        proto_util.writeBool(_ms, isAuto);
        return _ms;
    }

    public static MemoryStream write_66_6(UInt32 id)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 66);
        proto_util.writeUByte(_ms, 6);
        proto_util.writeUInt(_ms, id);
        return _ms;
    }

    public static MemoryStream write_66_7(UInt32 id, Byte autoBuy, Byte isUseZqts)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 66);
        proto_util.writeUByte(_ms, 7);
        proto_util.writeUInt(_ms, id);
        // autoBuy and isUseZqts are Bytes, not Booleans, so any value from 0 to 255 is sent as
        // given rather than being limited to two states.
        proto_util.writeUByte(_ms, autoBuy);
        proto_util.writeUByte(_ms, isUseZqts);
        return _ms;
    }

    public static MemoryStream write_66_9()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 66);
        proto_util.writeUByte(_ms, 9);
        return _ms;
    }

    public static MemoryStream write_66_10(UInt32 mountId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 66);
        proto_util.writeUByte(_ms, 10);
        // mountId is written with writeUInt, like the other ids.
        proto_util.writeUInt(_ms, mountId);
        return _ms;
    }
}}
