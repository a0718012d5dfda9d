/*
 * Decodes one ulong rid followed by a list of PMapPet records. rid must be read first, because the
 * list is parsed from wherever the stream stands after it; the list itself is created in the
 * constructor.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class MapPetActiveUpdateMsg_4_24 : BaseProto
    {
        public ulong rid;
        public List<PCustomDataType.PMapPet> list;

        public MapPetActiveUpdateMsg_4_24()
        {
            this.list = new List<PCustomDataType.PMapPet>();
        }

        public static int getCode()
        {
            return 1048;
        }

        public void read(MemoryStream msdata)
        {
            this.rid = proto_util.readULong(msdata);
            PCustomDataType.PMapPet.readLoop(msdata, this.list);
        }
    }
}
