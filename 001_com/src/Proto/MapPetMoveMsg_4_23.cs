/*
 * Decodes a move notice: a ulong id, a bool isJump and two ushort coordinates, read in exactly
 * that order.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapPetMoveMsg_4_23 : BaseProto
    {
        public ulong id;
        public bool isJump;
        public ushort x;
        public ushort y;

        public MapPetMoveMsg_4_23()
        {
        }

        public static int getCode()
        {
            return 1047;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readULong(msdata);
            // isJump is read between id and the coordinates; moving this call would shift x and y.
            this.isJump = proto_util.readBool(msdata);
            this.x = proto_util.readUShort(msdata);
            this.y = proto_util.readUShort(msdata);
        }
    }
}
