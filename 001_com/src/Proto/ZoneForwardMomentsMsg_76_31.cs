/*
 * Reads a ushort code, then PZoneMoment entries into moment, the same layout as the 19478 message;
 * only getCode, 19487 here, tells the two apart.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneForwardMomentsMsg_76_31 : BaseProto
    {
        public ZoneForwardMomentsMsg_76_31()
        {
            moment = new List<PZoneMoment>();
        }

        public static int getCode()
        {
            return 19487;
        }

        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PZoneMoment.readLoop(msdata, moment);
        }

        public ushort code;
        public List<PZoneMoment> moment;
    }
}
