/*
 * Decodes message 3594 by passing the stream to PEquipAttrs.readLoop, which fills the attrs list
 * created empty at construction.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltPolishAttrsMsg_14_10
    {
        public static int getCode()
        {
            return 3594;
        }

        public void read(MemoryStream msdata)
        {
            PEquipAttrs.readLoop(msdata, attrs);
        }

        public List<PEquipAttrs> attrs = new List<PEquipAttrs>();
    }
}
