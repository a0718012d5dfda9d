/*
 * Decodes a ushort result code followed by a list of uint ids, which proto_util.readLoopUInt fills
 * into appliedIds.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildOneKeyApplyMsg_31_44 : BaseProto
    {
        public ushort code;

        public List<uint> appliedIds;

        public GuildOneKeyApplyMsg_31_44() : base()
        {
            // Created here so read always has a list to hand to readLoopUInt.
            appliedIds = new List<uint>();
        }

        public static int getCode()
        {
            return 7980;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            proto_util.readLoopUInt(msdata,  appliedIds);
        }
    }
}
