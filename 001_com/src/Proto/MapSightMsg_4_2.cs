/*
 * Decodes six scalar values in a fixed order: a uint mapId, ushort phase, x and y, then
 * single-byte camp and lastMonWave. Each read advances the stream, so the order of these calls
 * must match the incoming layout.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapSightMsg_4_2 : BaseProto
    {
        public uint mapId;
        public ushort phase;
        public ushort x;
        public ushort y;
        public byte camp;
        public byte lastMonWave;

        public MapSightMsg_4_2()
        {
        }

        public static int getCode()
        {
            return 1026;
        }

        public void read(MemoryStream msdata)
        {
            this.mapId = proto_util.readUInt(msdata);
            this.phase = proto_util.readUShort(msdata);
            this.x = proto_util.readUShort(msdata);
            this.y = proto_util.readUShort(msdata);
            this.camp = proto_util.readUByte(msdata);
            this.lastMonWave = proto_util.readUByte(msdata);
        }
    }
}
