/*
 * Decodes a message whose body is a list of PGodtreeInfo entries, which PGodtreeInfo.readLoop
 * fills from the stream given to read.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GodtreeInfoMsg_122_2 : BaseProto
    {
        //=====auto create don't modify=====
        public List<PCustomDataType.PGodtreeInfo> list;

        public GodtreeInfoMsg_122_2()
        {
            list = new List<PCustomDataType.PGodtreeInfo>();
        }

        public static int getCode()
        {
            // 0x7a02 equals 122*256+2, matching the 122_2 suffix.
            return 0x7a02;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PGodtreeInfo.readLoop(msdata, list);
        }
    }
}
