/*
 * Decodes a uint id, a ulong fightPoint, then a PBaseAttr whose own read method takes its fields
 * from the same stream.
 */
namespace Proto
{
    using System.IO;

    public class MountAttrUpdateMsg_66_8 : BaseProto
    {
        public uint id;
        public ulong fightPoint;
        public PCustomDataType.PBaseAttr attr;

        public MountAttrUpdateMsg_66_8()
        {
            // attr must exist before read, which calls attr.read on it.
            this.attr = new PCustomDataType.PBaseAttr();
        }

        public static int getCode() => 
            0x4208;

        public void read(MemoryStream msdata)
        {
            this.id = proto_util.readUInt(msdata);
            this.fightPoint = proto_util.readULong(msdata);
            this.attr.read(msdata);
        }
    }
}
