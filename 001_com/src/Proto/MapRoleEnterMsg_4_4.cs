/*
 * Decodes a list of PMapRole records after a checksum test on the stream.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapRoleEnterMsg_4_4 : BaseProto
    {
        public List<PCustomDataType.PMapRole> roles;

        public MapRoleEnterMsg_4_4()
        {
            this.roles = new List<PCustomDataType.PMapRole>();
        }

        public static int getCode()
        {
            return 1028;
        }

        public void read(MemoryStream msdata)
        {
            // If the checksum fails, read returns at once, leaving roles as the empty list made in
            // the constructor rather than null.
            if (!proto_util.IsChecksumValid(msdata))
            {
                return;
            }

            PCustomDataType.PMapRole.readLoop(msdata, this.roles);
        }
    }
}
