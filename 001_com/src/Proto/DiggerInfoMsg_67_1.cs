/*
 * Decodes a message whose whole body is a list of PDiggerPos entries, read by PDiggerPos.readLoop
 * into the list the constructor creates.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class DiggerInfoMsg_67_1 : BaseProto
    {
        public List<PDiggerPos> list;

        public DiggerInfoMsg_67_1()
        {
            this.list = new List<PDiggerPos>();
        }

        public static int getCode() => 
            0x4301;

        public void read(MemoryStream msdata)
        {
            PDiggerPos.readLoop(msdata, this.list);
        }
    }
}
