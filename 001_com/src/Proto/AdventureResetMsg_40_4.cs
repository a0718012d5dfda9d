/*
 * Decodes a status code followed by restTimes and price, all three read as ushort values in that
 * order with no checksum test.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class AdventureResetMsg_40_4 : BaseProto
    {
        public ushort code;
        public ushort restTimes;
        public ushort price;

        public AdventureResetMsg_40_4()
        {
        }

        public static int getCode()
        {
            return 10244;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            // A ushort here, unlike the byte-sized restTimes in AdventureInfoMsg_40_1.
            this.restTimes = proto_util.readUShort(msdata);
            this.price = proto_util.readUShort(msdata);
        }
    }
}
