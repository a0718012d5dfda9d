/*
 * Decodes a message holding only a uint spiritPoint; read takes that one value from the stream,
 * and getCode returns 10499, or 41 × 256 + 3.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class SpiritSpiritPointMsg_41_3 : BaseProto
    {
        public uint spiritPoint;

        public SpiritSpiritPointMsg_41_3()
        {
        }

        public static int getCode()
        {
            return 10499;
        }

        public void read(MemoryStream msdata)
        {
            this.spiritPoint = proto_util.readUInt(msdata);
        }
    }
}
