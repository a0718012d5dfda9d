/*
 * Declares the Proto messages of group 73, built the same way as the other message classes.
 * getCode returns 73 * 256 plus the class name's last number, for example 18688 + 1 = 18689 for
 * SilkRoadsInfoMsg_73_1, and read fills the fields from the MemoryStream in declared order. Three
 * of the six classes carry only a ushort code and differ solely in getCode, and one carries only a
 * byte count. SilkRoadsInfoMsg_73_1 delegates to a nested PSilkRoads record, and
 * SilkRoadsPackMsg_73_2 appends goods records to a list.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
namespace Proto
{
    public class SilkRoadsForHelpMsg_73_4:BaseProto
    {
        public ushort code;

        public SilkRoadsForHelpMsg_73_4() {
        }

        public static int getCode() {
            return 18692;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
    public class SilkRoadsHelpCountMsg_73_6:BaseProto
    {
        public byte count; /* n/5 */

        public SilkRoadsHelpCountMsg_73_6() {
        }

        public static int getCode() {
            return 18694;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // The byte is stored unchanged, and no scaling or bound is applied to it here.
            count = proto_util.readUByte(msdata);
        }
    }
    public class SilkRoadsInfoMsg_73_1:BaseProto
    {
        public byte flag; /* 是否弹出面板 */
        public PCustomDataType.PSilkRoads info;

        public SilkRoadsInfoMsg_73_1() {
            // Allocated here because read calls info.read on this existing object rather than
            // creating a new record.
            info = new PCustomDataType.PSilkRoads();
        }

        public static int getCode() {
            return 18689;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            flag = proto_util.readUByte(msdata);
            info.read(msdata);
        }
    }
    public class SilkRoadsPackMsg_73_2:BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PGoodsSimple> reward;

        public SilkRoadsPackMsg_73_2() {
            reward = new List<PCustomDataType.PGoodsSimple>();
        }

        public static int getCode() {
            return 18690;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // code comes before the reward records in the stream, so it must be read first.
            code = proto_util.readUShort(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
        }
    }
    public class SilkRoadsStartMsg_73_3:BaseProto
    {
        public ushort code;

        public SilkRoadsStartMsg_73_3() {
        }

        public static int getCode() {
            return 18691;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
    public class SilkRoadsStartPackMsg_73_5:BaseProto
    {
        public ushort code;

        public SilkRoadsStartPackMsg_73_5() {
        }

        public static int getCode() {
            return 18693;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
}
