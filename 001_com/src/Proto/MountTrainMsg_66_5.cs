/*
 * Decodes a ushort code, a uint id and an isAuto flag read as a bool, then two PKeyValue lists
 * back to back.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;

    public class MountTrainMsg_66_5 : BaseProto
    {
        public ushort code;
        public uint id;
        public bool isAuto;
        public List<PCustomDataType.PKeyValue> value;
        public List<PCustomDataType.PKeyValue> talent;

        public MountTrainMsg_66_5()
        {
            this.value = new List<PCustomDataType.PKeyValue>();
            this.talent = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode() => 
            0x4205;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.isAuto = proto_util.readBool(msdata);
            // value is read before talent; both lists hold PKeyValue, so swapping these two calls
            // would put each list's pairs into the other field.
            PCustomDataType.PKeyValue.readLoop(msdata, this.value);
            PCustomDataType.PKeyValue.readLoop(msdata, this.talent);
        }
    }
}
