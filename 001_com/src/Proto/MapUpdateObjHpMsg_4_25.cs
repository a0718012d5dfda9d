/*
 * Decodes a message whose whole body is a list of PMapObjHp records, passed to PMapObjHp.readLoop
 * together with the list made in the constructor, so list is non-null even when empty.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapUpdateObjHpMsg_4_25 : BaseProto
    {
        public List<PCustomDataType.PMapObjHp> list;

        public MapUpdateObjHpMsg_4_25()
        {
            this.list = new List<PCustomDataType.PMapObjHp>();
        }

        public static int getCode()
        {
            return 1049;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMapObjHp.readLoop(msdata, this.list);
        }
    }
}
