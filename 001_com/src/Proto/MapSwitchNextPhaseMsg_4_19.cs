/*
 * Decodes a single byte, nextPhase, so the value it carries ranges from 0 to 255; read takes
 * nothing else from the stream.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapSwitchNextPhaseMsg_4_19 : BaseProto
    {
        public byte nextPhase;

        public MapSwitchNextPhaseMsg_4_19()
        {
        }

        public static int getCode()
        {
            return 1043;
        }

        public void read(MemoryStream msdata)
        {
            this.nextPhase = proto_util.readUByte(msdata);
        }
    }
}
