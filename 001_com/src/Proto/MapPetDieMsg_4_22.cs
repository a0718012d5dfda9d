/*
 * Decodes a message whose only content is one ulong roleId; read consumes that value and nothing
 * more, with no checksum test.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapPetDieMsg_4_22 : BaseProto
    {
        public ulong roleId;

        public MapPetDieMsg_4_22()
        {
        }

        public static int getCode()
        {
            return 1046;
        }

        public void read(MemoryStream msdata)
        {
            this.roleId = proto_util.readULong(msdata);
        }
    }
}
