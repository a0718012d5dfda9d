/*
 * Decodes a message whose whole body is a status code: read takes one ushort from the stream and
 * nothing more.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class AdventureMopUpMsg_40_6 : BaseProto
    {
        public ushort code;

        public AdventureMopUpMsg_40_6()
        {
        }

        public static int getCode()
        {
            return 10246;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
