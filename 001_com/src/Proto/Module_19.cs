namespace Proto
{
using System.IO;

/// <summary>
/// Builds outgoing messages for module 19 (the arena): each writes the module and sub bytes, then
/// its arguments in order, as ArenaMode and ArenaControl pass them.
/// </summary>
public class Module_19
{
    static MemoryStream head(byte sub)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 19);
        proto_util.writeUByte(_ms, sub);
        return _ms;
    }

    public static MemoryStream write_19_2()
    {
        return head(2);
    }

    public static MemoryStream write_19_5(byte result)
    {
        MemoryStream _ms = head(5);
        proto_util.writeUByte(_ms, result);
        return _ms;
    }

    public static MemoryStream write_19_9()
    {
        return head(9);
    }

    public static MemoryStream write_19_10(ushort pos)
    {
        MemoryStream _ms = head(10);
        proto_util.writeUShort(_ms, pos);
        return _ms;
    }
}
}
