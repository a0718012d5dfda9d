/*
 * Decodes a message holding only a ushort spiritId; getCode returns 10497, which is 41 × 256 + 1.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class SpiritInfoMsg_41_1 : BaseProto
    {
        public ushort spiritId;

        public SpiritInfoMsg_41_1()
        {
        }

        public static int getCode()
        {
            return 10497;
        }

        public void read(MemoryStream msdata)
        {
            this.spiritId = proto_util.readUShort(msdata);
        }
    }
}
