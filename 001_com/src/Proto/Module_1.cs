using System.IO;
namespace Proto
{
    /// <summary>
    /// Encoders for module 1 (login), client to server. The first commit names these requests only
    /// in the comment of BusinessLogic_98.cs, without fields; the layouts below are this client's
    /// own, and the game-server stand-in's script speaks them (see README, "World"):
    ///   1_0  heartbeat           (no fields)
    ///   1_2  account login       accname string, serverId u32, key string (empty without a key)
    ///   1_9  client page number  page u16 (newbie step)
    ///   1_14 create role         name string, job u8, sex u8
    ///   1_15 enter with role     roleId u64
    /// Like every writer, each starts with the module byte and the command byte.
    /// </summary>
    public class Module_1
    {
        public static MemoryStream write_1_0()
        {
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 1);
            proto_util.writeUByte(t_stream, 0);
            return t_stream;
        }

        public static MemoryStream write_1_2(string accname, uint serverId, string key)
        {
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 1);
            proto_util.writeUByte(t_stream, 2);
            proto_util.writeString(t_stream, accname);
            proto_util.writeUInt(t_stream, serverId);
            proto_util.writeString(t_stream, key);
            return t_stream;
        }

        public static MemoryStream write_1_9(ushort page)
        {
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 1);
            proto_util.writeUByte(t_stream, 9);
            proto_util.writeUShort(t_stream, page);
            return t_stream;
        }

        public static MemoryStream write_1_14(string name, byte job, byte sex)
        {
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 1);
            proto_util.writeUByte(t_stream, 14);
            proto_util.writeString(t_stream, name);
            proto_util.writeUByte(t_stream, job);
            proto_util.writeUByte(t_stream, sex);
            return t_stream;
        }

        public static MemoryStream write_1_15(ulong roleId)
        {
            MemoryStream t_stream = new MemoryStream();
            proto_util.writeUByte(t_stream, 1);
            proto_util.writeUByte(t_stream, 15);
            proto_util.writeULong(t_stream, roleId);
            return t_stream;
        }
    }
}
