/*
 * Decodes a ulong id and then a list of PPath records; the id must be read first so that
 * PPath.readLoop starts at the list, which goes into the constructor-built paths.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapSyncPathMsg_4_18 : BaseProto
    {
        public ulong id;
        public List<PCustomDataType.PPath> paths;

        public MapSyncPathMsg_4_18()
        {
            this.paths = new List<PCustomDataType.PPath>();
        }

        public static int getCode()
        {
            return 1042;
        }

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readULong(msdata);
            PCustomDataType.PPath.readLoop(msdata, this.paths);
        }
    }
}
