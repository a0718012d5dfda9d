/*
 * Decodes a message whose whole body is a list of PHoly entries. The constructor creates the list
 * so that PHoly.readLoop has a target to fill.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class HolyInfoMsg_121_1 : BaseProto
    {
        //=====auto create don't modify=====
        public List<PCustomDataType.PHoly> list;

        public HolyInfoMsg_121_1()
        {
            list = new List<PCustomDataType.PHoly>();
        }

        public static int getCode()
        {
            return 0x7901;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PHoly.readLoop(msdata, list);
        }
    }
}
