/*
 * Decodes a message body that holds only a list of PMapElem entries into elems.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class MapElemEnterMsg_4_26 : BaseProto {
        public List<PCustomDataType.PMapElem> elems;

        public MapElemEnterMsg_4_26() {
            elems = new List<PCustomDataType.PMapElem>();

        }


        /// <summary>
        /// 1050 is 4 * 256 + 26, the same pair of numbers as the 4_26 suffix of the class name.
        /// </summary>
        public static int getCode() { return 1050; }
        public void read(MemoryStream msdata) {
            PCustomDataType.PMapElem.readLoop(msdata, elems);
        }
    }
}
