/*
 * Decodes a ulong id and a single-byte reviveCount, read in that order with no checksum test; as a
 * byte, reviveCount holds 0 to 255.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapRoleDeadMsg_4_13 : BaseProto
    {
        public ulong id;
        public byte reviveCount;

        public MapRoleDeadMsg_4_13()
        {
        }

        public static int getCode()
        {
            return 1037;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readULong(msdata);
            this.reviveCount = proto_util.readUByte(msdata);
        }
    }
}
