/*
 * Decodes a message whose body is only a list of PGodtreeData entries. The constructor creates the
 * list, and read hands it to PGodtreeData.readLoop to fill from the stream.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GodtreeDataMsg_122_1 : BaseProto
    {
        //=====auto create don't modify=====
        public List<PCustomDataType.PGodtreeData> list;

        public GodtreeDataMsg_122_1()
        {
            list = new List<PCustomDataType.PGodtreeData>();
        }

        public static int getCode()
        {
            // 0x7a01 equals 122*256+1, the same pair of numbers as the 122_1 suffix of the class
            // name.
            return 0x7a01;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PGodtreeData.readLoop(msdata, list);
        }
    }
}
