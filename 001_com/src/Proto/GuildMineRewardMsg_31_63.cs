/*
 * Decodes only a list of PKeyValue entries, filled by PKeyValue.readLoop into the list the
 * constructor creates; message code 7999 is 31 * 256 + 63.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class GuildMineRewardMsg_31_63 {
        public List<PCustomDataType.PKeyValue> reward;

        public GuildMineRewardMsg_31_63() {
            this.reward = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode() {
            return 7999;
        }

        public void read(System.IO.MemoryStream msdata) {
            PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
        }
    
    }
}
