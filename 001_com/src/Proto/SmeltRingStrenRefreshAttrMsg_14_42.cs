/*
 * Decodes message 3626 as a one-byte pos followed by PEquipAppraise entries that
 * PEquipAppraise.readLoop reads into list, and no result code comes first.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltRingStrenRefreshAttrMsg_14_42 : BaseProto
    {
        public byte pos;
        public List<PEquipAppraise> list = new List<PEquipAppraise>();

        public static int getCode()
        {
            return 3626;
        }

        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
            PEquipAppraise.readLoop(msdata, list);
        }
    }
}
