/*
 * Decodes a ushort code, a uint id and then a list of PKeyValue pairs into value.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class MountTrainSaveMsg_66_6 : BaseProto
    {
        public ushort code;
        public uint id;
        public List<PKeyValue> value;

        public MountTrainSaveMsg_66_6()
        {
            // value must be non-null before read, which passes it to PKeyValue.readLoop.
            this.value = new List<PKeyValue>();
        }

        public static int getCode() => 
            0x4206;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            PKeyValue.readLoop(msdata, this.value);
        }
    }
}
