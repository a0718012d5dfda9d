/*
 * Decodes a message whose body is only a list of PMount entries, read into list by
 * PMount.readLoop.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class MountInfoMsg_66_1 : BaseProto
    {
        public List<PMount> list = new List<PMount>();

        public static int getCode() => 
            0x4201;

        public void read(MemoryStream msdata)
        {
            PMount.readLoop(msdata, this.list);
        }
    }
}
