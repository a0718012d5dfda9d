/*
 * Reads a ushort code, then PZoneMoment entries that PZoneMoment.readLoop puts into moment, which
 * the constructor creates so it is never null.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class ZoneAddMomentsMsg_76_22 : BaseProto
    {
        public ZoneAddMomentsMsg_76_22()
        {
            moment = new List<PZoneMoment>();
        }

        public static int getCode()
        {
            return 19478;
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
