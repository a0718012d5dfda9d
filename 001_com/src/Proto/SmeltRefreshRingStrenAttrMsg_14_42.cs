/*
 * Decodes message 3626 as a ushort result code and then one PEquipAppraise, whose own read method
 * takes the rest of the stream's fields.
 */
using PCustomDataType;
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltRefreshRingStrenAttrMsg_14_42
    {
        public static int getCode()
        {
            return 3626;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            list.read(msdata);
        }

        public ushort code;
        public PEquipAppraise list = new PEquipAppraise();
    }
}
