/*
 * Decodes a message whose body is only a list of PKwUpdate entries; the field initializer creates
 * the list that PKwUpdate.readLoop fills.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class KingWarRecordUpdateMsg_65_15 : BaseProto
    {
        public List<PKwUpdate> info = new List<PKwUpdate>();

        public static int getCode() => 
            0x410F;

        public void read(MemoryStream msdata)
        {
            PKwUpdate.readLoop(msdata, this.info);
        }
    }
}
