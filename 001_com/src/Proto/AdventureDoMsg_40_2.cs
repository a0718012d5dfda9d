/*
 * Decodes one message into a status code, a time value and a nested PRobot, read in that order
 * once the stream passes a checksum test.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class AdventureDoMsg_40_2 : BaseProto
    {
        public ushort code;
        public uint adventureTime;
        public PCustomDataType.PRobot vsInfo;

        public AdventureDoMsg_40_2()
        {
            this.vsInfo = new PCustomDataType.PRobot();
        }

        public static int getCode()
        {
            return 10242;
        }

        public void read(MemoryStream msdata)
        {
            // On a failed checksum every field keeps its default and vsInfo stays the empty PRobot
            // made in the constructor.
            if (!proto_util.IsChecksumValid(msdata))
            {
                return;
            }

            this.code = proto_util.readUShort(msdata);
            this.adventureTime = proto_util.readUInt(msdata);
            this.vsInfo.read(msdata);
        }
    }
}
