namespace Proto
{
using System.IO;

/// <summary>Builds outgoing messages for module 93 (the cross-server team duel).</summary>
public class Module_93
{
    public static MemoryStream write_93_1()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 93);
        proto_util.writeUByte(_ms, 1);
        return _ms;
    }
}
}
