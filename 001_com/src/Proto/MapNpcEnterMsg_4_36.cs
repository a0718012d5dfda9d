/*
 * Decodes a message whose whole body is a list of PMapNpc records; read hands the stream and the
 * constructor-built npcs list to PMapNpc.readLoop, which fills it.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapNpcEnterMsg_4_36 : BaseProto
    {
        public List<PCustomDataType.PMapNpc> npcs;

        public MapNpcEnterMsg_4_36()
        {
            this.npcs = new List<PCustomDataType.PMapNpc>();
        }

        public static int getCode()
        {
            return 1060;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMapNpc.readLoop(msdata, this.npcs);
        }
    }
}
