/*
 * Decodes a notice of one uint id followed by a ulong killer, read back to back with no checksum
 * test; getCode returns 1044, which is 4 × 256 + 20.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapMultiBattleMonDeadMsg_4_20 : BaseProto
    {
        public uint id;
        public ulong killer;

        public MapMultiBattleMonDeadMsg_4_20()
        {
        }

        public static int getCode()
        {
            return 1044;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.killer = proto_util.readULong(msdata);
        }
    }
}
