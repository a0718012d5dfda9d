/*
 * Decodes a ushort code, a uint id, a byte transLvl and then a talent list of PKeyValue pairs.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class MountTransMsg_66_10 : BaseProto
    {
        public ushort code;
        public uint id;
        public byte transLvl;
        public List<PKeyValue> talent;

        public MountTransMsg_66_10()
        {
            this.talent = new List<PKeyValue>();
        }

        public static int getCode() => 
            0x420A;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.transLvl = proto_util.readUByte(msdata);
            // talent is the last part read, so the list begins in the stream right after transLvl.
            PKeyValue.readLoop(msdata, this.talent);
        }
    }
}
