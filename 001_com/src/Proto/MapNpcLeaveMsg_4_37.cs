/*
 * Decodes a list of uint ids, read through proto_util.readLoopUInt into the ids list made in the
 * constructor, so ids is non-null before read runs.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapNpcLeaveMsg_4_37 : BaseProto
    {
        public List<uint> ids;

        public MapNpcLeaveMsg_4_37()
        {
            this.ids = new List<uint>();
        }

        public static int getCode()
        {
            return 1061;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopUInt(msdata, this.ids);
        }
    }
}
