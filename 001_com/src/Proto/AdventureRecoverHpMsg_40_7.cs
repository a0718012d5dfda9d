/*
 * Decodes a reply that holds only a status code; read consumes one ushort from the stream, with no
 * checksum test or further fields.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class AdventureRecoverHpMsg_40_7 : BaseProto
    {
        public ushort code;

        public AdventureRecoverHpMsg_40_7()
        {
        }

        public static int getCode()
        {
            return 10247;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}
