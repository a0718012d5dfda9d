/*
 * Decodes a message whose body is a single list of PKeyValue pairs, filled by PKeyValue.readLoop
 * into the list created by the field initializer.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class MountEvolveAddRateMsg_66_9 : BaseProto
    {
        public List<PKeyValue> list = new List<PKeyValue>();

        public static int getCode() => 
            0x4209;

        public void read(MemoryStream msdata)
        {
            PKeyValue.readLoop(msdata, this.list);
        }
    }
}
