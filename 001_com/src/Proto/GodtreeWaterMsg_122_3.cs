/*
 * Decodes a uint code followed by a list of PGodtreeInfo entries. The constructor creates the list
 * so that readLoop always receives a non-null target.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GodtreeWaterMsg_122_3 : BaseProto
    {
        //=====auto create don't modify=====
        public uint code;
        public List<PCustomDataType.PGodtreeInfo> list;

        public GodtreeWaterMsg_122_3()
        {
            list = new List<PCustomDataType.PGodtreeInfo>();
        }

        public static int getCode()
        {
            return 0x7a03;
        }

        public void read(MemoryStream msdata)
        {
            // code must be read before the list because both come from one stream in sequence.
            code = proto_util.readUInt(msdata);
            PCustomDataType.PGodtreeInfo.readLoop(msdata, list);
        }
    }
}
