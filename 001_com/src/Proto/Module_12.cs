namespace Proto
{
using System.IO;

/// <summary>
/// Builds outgoing messages for module 12: each writes the module and sub bytes, then its
/// arguments in order, as the callers pass them.
/// </summary>
public class Module_12
{
    public static MemoryStream write_12_9()
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 12);
        proto_util.writeUByte(_ms, 9);
        return _ms;
    }
}
}
