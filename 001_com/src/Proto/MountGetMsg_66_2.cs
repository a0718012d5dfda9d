/*
 * Decodes a ushort code followed by a list of PMount entries into mount, which the field
 * initializer creates so readLoop has a target.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class MountGetMsg_66_2 : BaseProto
    {
        public ushort code;
        public List<PMount> mount = new List<PMount>();

        public static int getCode() => 
            0x4202;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            PMount.readLoop(msdata, this.mount);
        }
    }
}
