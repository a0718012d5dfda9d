/*
 * Decodes message 3641: a ushort result code, a uint id, a one-byte replacePos and a uint addRate,
 * then a trailing run of PEquipAppraise entries read into newAttr.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltStarSoulEnchantMsg_14_57 : BaseProto
    {
        public List<PEquipAppraise> newAttr = new List<PEquipAppraise>();

        public static int getCode()
        {
            return 3641;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            replacePos = proto_util.readUByte(msdata);
            addRate = proto_util.readUInt(msdata);
            // Reading the entries before addRate would misalign every later field.
            PEquipAppraise.readLoop(msdata, newAttr);
        }

        public ushort code;
        public uint id;
        public byte replacePos;
        public uint addRate;
    }
}
