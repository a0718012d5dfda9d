namespace Proto
{
using System;
using System.IO;

/// <summary>
/// Builds outgoing messages for module 42, the titles; layouts of this client's own, mirroring
/// the answers TitleInfoMsg_42_1 and TitlePutOnOffMsg_42_2.
/// </summary>
public class Module_42
{
    // The titles owned (answer 42_1).
    public static MemoryStream write_42_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 42);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }

    // op 1 puts the title on, 0 takes it off (answer 42_2).
    public static MemoryStream write_42_2(Byte op, UInt32 titleId)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 42);
        proto_util.writeUByte(_ms, 2);
        proto_util.writeUByte(_ms, op);
        proto_util.writeUInt(_ms, titleId);
        return _ms;
    }
}
}
