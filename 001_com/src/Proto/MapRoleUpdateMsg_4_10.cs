/*
 * Decodes a ulong id followed by a list of PItem changes, once the stream passes a checksum test.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapRoleUpdateMsg_4_10 : BaseProto
    {
        public ulong id;
        public List<PCustomDataType.PItem> changeList;

        public MapRoleUpdateMsg_4_10()
        {
            this.changeList = new List<PCustomDataType.PItem>();
        }

        public static int getCode()
        {
            return 1034;
        }

        public void read(MemoryStream msdata)
        {
            // A failed checksum leaves id at 0 and changeList empty, as the constructor made it.
            if (!proto_util.IsChecksumValid(msdata))
            {
                return;
            }

            this.id = proto_util.readULong(msdata);
            PCustomDataType.PItem.readLoop(msdata, this.changeList);
        }
    }
}
