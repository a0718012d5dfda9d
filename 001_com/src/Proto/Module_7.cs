/*
 * Builds outgoing friend messages. The private head helper writes the byte 7 and the sub number
 * into a new stream, and each public writer appends its arguments in parameter order. Most writers
 * carry a UInt64 roleId. The methods share no state.
 */
namespace Proto
{
using System.IO;

/// <summary>
/// Builds outgoing messages for module 7 (friends): each writes the module and sub bytes, then
/// its arguments in order, as FriendControl passes them.
/// </summary>
public class Module_7
{
    /// <summary>
    /// Every public writer here starts from this helper, so the module byte is written in one
    /// place. Calling it with a different sub changes only the second byte.
    /// </summary>
    static MemoryStream head(byte sub)
    {
        MemoryStream _ms = new MemoryStream();
        proto_util.writeUByte(_ms, 7);
        proto_util.writeUByte(_ms, sub);
        return _ms;
    }

    public static MemoryStream write_7_2(ulong roleId)
    {
        MemoryStream _ms = head(2);
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }

    public static MemoryStream write_7_4(ulong roleId, byte answer)
    {
        MemoryStream _ms = head(4);
        proto_util.writeULong(_ms, roleId);
        // The answer byte comes after roleId. A reader that takes roleId first would misread the
        // message if these two calls were swapped.
        proto_util.writeUByte(_ms, answer);
        return _ms;
    }

    public static MemoryStream write_7_6(ulong roleId)
    {
        MemoryStream _ms = head(6);
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }

    public static MemoryStream write_7_18()
    {
        // A header-only message can return the head stream directly.
        return head(18);
    }

    public static MemoryStream write_7_19(string name)
    {
        MemoryStream _ms = head(19);
        // name goes straight to writeString, with no null or empty check here.
        proto_util.writeString(_ms, name);
        return _ms;
    }

    public static MemoryStream write_7_22()
    {
        return head(22);
    }

    public static MemoryStream write_7_23(ulong roleId)
    {
        MemoryStream _ms = head(23);
        proto_util.writeULong(_ms, roleId);
        return _ms;
    }
}
}
