/*
 * Decodes a list of PKeyValue entries, but only after proto_util.IsChecksumValid accepts the
 * stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapMonAdpatRatioMsg_4_16 : BaseProto {
        public List<PCustomDataType.PKeyValue> list;

        public MapMonAdpatRatioMsg_4_16() {
            list = new List<PCustomDataType.PKeyValue>();

        }


        public static int getCode() { return 1040; }
        public void read(MemoryStream msdata) {
            // When the check fails, read returns early and list keeps its prior contents, which
            // are empty on a new instance. Because read returns void, callers cannot tell from
            // read itself that nothing was decoded.
            if (!proto_util.IsChecksumValid(msdata)) {
                return;
            }
            PCustomDataType.PKeyValue.readLoop(msdata, list);
        }
    }
}
