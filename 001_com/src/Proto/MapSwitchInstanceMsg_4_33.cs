/*
 * Decodes a ushort status code followed by a uint instance value, read in that order; getCode
 * returns 1057, which is 4 × 256 + 33.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapSwitchInstanceMsg_4_33 : BaseProto
    {
        public ushort code;
        public uint instance;

        public MapSwitchInstanceMsg_4_33()
        {
        }

        public static int getCode()
        {
            return 1057;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.instance = proto_util.readUInt(msdata);
        }
    }
}
