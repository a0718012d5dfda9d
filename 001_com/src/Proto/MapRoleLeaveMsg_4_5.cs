/*
 * Decodes a list of ulong role ids via proto_util.readLoopULong into roles, which the constructor
 * creates so it is non-null before read runs.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapRoleLeaveMsg_4_5 : BaseProto
    {
        public List<ulong> roles;

        public MapRoleLeaveMsg_4_5()
        {
            this.roles = new List<ulong>();
        }

        public static int getCode()
        {
            return 1029;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopULong(msdata, this.roles);
        }
    }
}
