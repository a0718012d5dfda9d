/*
 * Decodes a ushort status code, a uint mapid and a string name, read in that order.
 */
using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapSwitchMsg_4_1 : BaseProto
    {
        public ushort code;
        public uint mapid;
        public string name;

        public MapSwitchMsg_4_1()
        {
            // name starts as an empty string rather than null, so it holds a usable value even
            // before read runs.
            this.name = System.String.Empty;
        }

        public static int getCode()
        {
            return 1025;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.mapid = proto_util.readUInt(msdata);
            this.name = proto_util.readString(msdata);
        }
    }
}
