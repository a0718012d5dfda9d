/*
 * Declares the Proto messages of group 72, where each getCode returns 72 * 256 plus the last
 * number of the class name, for instance 18432 + 6 = 18438 for WardrobeEnchantMsg_72_6. Each read
 * consumes the MemoryStream field by field in declared order, so adding, removing or reordering a
 * field shifts every later value. Most messages open with a ushort code and a uint id.
 * WardrobeEnchantMsg_72_6 and WardrobePourMsg_72_7 then fill lists created in their constructors,
 * while WardrobeInfoMsg_72_1 and WardrobePourCostMsg_72_8 carry lists without a code.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
namespace Proto
{
    public class WardrobeEnchantMsg_72_6:BaseProto
    {
        public ushort code;
        public uint id;
        public List<PCustomDataType.PWardrobeEnchant> enchantAttr;

        public WardrobeEnchantMsg_72_6() {
            enchantAttr = new List<PCustomDataType.PWardrobeEnchant>();
        }

        public static int getCode() {
            return 18438;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // code and id are read before the enchantment records, which follow directly after id
            // in the stream.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            PCustomDataType.PWardrobeEnchant.readLoop(msdata, enchantAttr);
        }
    }
    public class WardrobeInfoMsg_72_1:BaseProto
    {
        public byte type;
        public List<PCustomDataType.PWardrobe> list;

        public WardrobeInfoMsg_72_1() {
            list = new List<PCustomDataType.PWardrobe>();
        }

        public static int getCode() {
            return 18433;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // type is the only scalar here, and it comes ahead of the wardrobe records.
            type = proto_util.readUByte(msdata);
            PCustomDataType.PWardrobe.readLoop(msdata, list);
        }
    }
    public class WardrobePourCostMsg_72_8:BaseProto
    {
        public List<PCustomDataType.PWardrobePourCost> list;

        public WardrobePourCostMsg_72_8() {
            list = new List<PCustomDataType.PWardrobePourCost>();
        }

        public static int getCode() {
            return 18440;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            PCustomDataType.PWardrobePourCost.readLoop(msdata, list);
        }
    }
    public class WardrobePourMsg_72_7:BaseProto
    {
        public ushort code;
        public uint id;
        public List<ushort> pourList;

        public WardrobePourMsg_72_7() {
            // Holds plain ushort values rather than records, so it is filled by
            // proto_util.readLoopUShort instead of a PCustomDataType helper.
            pourList = new List<ushort>();
        }

        public static int getCode() {
            return 18439;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            proto_util.readLoopUShort(msdata, pourList);
        }
    }
    public class WardrobePutonMsg_72_2:BaseProto
    {
        public ushort code;
        public uint id; /* 脱下时置空。 */
        public uint takeoffId; /* 仅上阵时传1个id,脱下时传2个，(01)当前装备id,(02)将要脱下的装备id */

        public WardrobePutonMsg_72_2() {
        }

        public static int getCode() {
            return 18434;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // read always consumes code and both ids, whichever case the notes on id and takeoffId
            // describe.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            takeoffId = proto_util.readUInt(msdata);
        }
    }
    public class WardrobeRenewMsg_72_4:BaseProto
    {
        public ushort code;
        public uint id;
        public uint expire;

        public WardrobeRenewMsg_72_4() {
        }

        public static int getCode() {
            return 18436;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            expire = proto_util.readUInt(msdata);
        }
    }
    public class WardrobeStrenMsg_72_5:BaseProto
    {
        public ushort code;
        public uint id;
        public byte times; /* 强化次数 */
        public byte strenLvl;
        public uint strenExp;
        public uint expire;
        public byte isDouble; /* 0不翻倍，1强化翻倍 */

        public WardrobeStrenMsg_72_5() {
        }

        public static int getCode() {
            return 18437;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // Seven values are read in a fixed mix of widths: a ushort, a uint, two bytes, two
            // uints, then a byte. Keeping the readUByte and readUInt calls in this order is what
            // lines each value up with strenLvl, strenExp, expire and isDouble.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            times = proto_util.readUByte(msdata);
            strenLvl = proto_util.readUByte(msdata);
            strenExp = proto_util.readUInt(msdata);
            expire = proto_util.readUInt(msdata);
            isDouble = proto_util.readUByte(msdata);
        }
    }
    public class WardrobeTakeoffMsg_72_3:BaseProto
    {
        public ushort code;
        public uint id;

        public WardrobeTakeoffMsg_72_3() {
        }

        public static int getCode() {
            return 18435;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // Only code and id are read, and unlike WardrobeRenewMsg_72_4 no expire value follows
            // id.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    }
}
