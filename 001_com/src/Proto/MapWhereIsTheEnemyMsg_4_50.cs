/*
 * Decodes a bool exist followed by ushort x and y. The coordinates are read whatever exist holds,
 * so read consumes all three values on every call.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapWhereIsTheEnemyMsg_4_50 : BaseProto
    {
        public bool exist;
        public ushort x;
        public ushort y;

        public MapWhereIsTheEnemyMsg_4_50()
        {
        }

        public static int getCode()
        {
            return 1074;
        }

        public void read(MemoryStream msdata)
        {
            this.exist = proto_util.readBool(msdata);
            this.x = proto_util.readUShort(msdata);
            this.y = proto_util.readUShort(msdata);
        }
    }
}
