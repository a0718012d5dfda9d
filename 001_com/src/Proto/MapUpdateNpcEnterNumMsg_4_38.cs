/*
 * Decodes a uint id followed by a single-byte enterNum, read in that order with no checksum test;
 * enterNum can hold 0 to 255.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapUpdateNpcEnterNumMsg_4_38 : BaseProto
    {
        public uint id;
        public byte enterNum;

        public MapUpdateNpcEnterNumMsg_4_38()
        {
        }

        public static int getCode()
        {
            return 1062;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.enterNum = proto_util.readUByte(msdata);
        }
    }
}
