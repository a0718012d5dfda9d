/*
 * Builds module 102 requests, and every stream opens with 102 and the sub number. The
 * parameterless subs 2, 4 and 5 carry nothing else. Subs 3, 12, 13 and 14 all start with job and
 * section bytes. 13 and 14 add type and index, and only 13 ends with an unsigned short betTimes.
 */
namespace Proto
{
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

/// <summary>
/// Builds outgoing messages for module 102: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_102
{
    public static MemoryStream write_102_2()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 102);
        proto_util.writeUByte(_ms, 2);
        return _ms;
    }

    /// <summary>
    /// page follows job and section, so sub 3 is sub 12's layout plus one byte.
    /// </summary>
    public static MemoryStream write_102_3(Byte job, Byte section, Byte page)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 102);
        proto_util.writeUByte(_ms, 3);
        proto_util.writeUByte(_ms, job);
        proto_util.writeUByte(_ms, section);
        proto_util.writeUByte(_ms, page);
        return _ms;
    }

    public static MemoryStream write_102_4()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 102);
        proto_util.writeUByte(_ms, 4);
        return _ms;
    }

    public static MemoryStream write_102_5()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 102);
        proto_util.writeUByte(_ms, 5);
        return _ms;
    }

    /// <summary>
    /// By module * 256 + sub, sub 8 is command id 102 * 256 + 8 = 26120.
    /// </summary>
    public static MemoryStream write_102_8(Byte mopUpOpr)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 102);
        proto_util.writeUByte(_ms, 8);
        proto_util.writeUByte(_ms, mopUpOpr);
        return _ms;
    }

    public static MemoryStream write_102_10(Byte result)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 102);
        proto_util.writeUByte(_ms, 10);
        proto_util.writeUByte(_ms, result);
        return _ms;
    }

    public static MemoryStream write_102_12(Byte job, Byte section)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 102);
        proto_util.writeUByte(_ms, 12);
        proto_util.writeUByte(_ms, job);
        proto_util.writeUByte(_ms, section);
        return _ms;
    }

    /// <summary>
    /// Sub 13 repeats sub 14's four bytes and appends betTimes, the only field in this module wider
    /// than a byte.
    /// </summary>
    public static MemoryStream write_102_13(Byte job, Byte section, Byte type, Byte index, UInt16 betTimes)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 102);
        proto_util.writeUByte(_ms, 13);
        proto_util.writeUByte(_ms, job);
        proto_util.writeUByte(_ms, section);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUByte(_ms, index);
        proto_util.writeUShort(_ms, betTimes);
        return _ms;
    }

    public static MemoryStream write_102_14(Byte job, Byte section, Byte type, Byte index)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 102);
        proto_util.writeUByte(_ms, 14);
        proto_util.writeUByte(_ms, job);
        proto_util.writeUByte(_ms, section);
        proto_util.writeUByte(_ms, type);
        proto_util.writeUByte(_ms, index);
        return _ms;
    }
}}
