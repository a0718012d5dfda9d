/*
 * Decodes an outcome message: a status code, two single-byte values for state and result, then a
 * list of changed PAdventureInfo records, read in that order.
 */
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using XLua;

namespace Proto
{
    [Hotfix]
    public class AdventureResultMsg_40_3 : BaseProto
    {
        public ushort code;
        public byte adventureState;
        public byte result;
        public List<PCustomDataType.PAdventureInfo> updateAdventures;

        public AdventureResultMsg_40_3()
        {
            // Created here so updateAdventures is non-null even if read is never called; readLoop
            // fills this list.
            this.updateAdventures = new List<PCustomDataType.PAdventureInfo>();
        }

        public static int getCode()
        {
            return 10243;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.adventureState = proto_util.readUByte(msdata);
            this.result = proto_util.readUByte(msdata);
            PCustomDataType.PAdventureInfo.readLoop(msdata, this.updateAdventures);
        }
    }
}
