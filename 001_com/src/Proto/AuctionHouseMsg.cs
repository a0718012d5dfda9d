/*
 * Defines Proto message classes for one message group. Each class fills its public fields from a
 * MemoryStream in read and reports a fixed message number through the static getCode. Every
 * getCode value here equals 71 * 256 plus the last number in the class name, so
 * AuctionHouseSaleMsg_71_4 returns 18176 + 4 = 18180. read consumes the stream strictly in the
 * order the fields are listed, so the field order is the wire order. Primitives are read through
 * proto_util and repeated records through the readLoop helpers of PCustomDataType types. List
 * fields are allocated in the constructors because read passes them to readLoop without creating
 * them.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
namespace Proto
{
    public class AuctionHousePasswdInfoMsg_71_30:BaseProto
    {
        public byte isSet; /* 0: 未设置; 1: 已设置 */

        public AuctionHousePasswdInfoMsg_71_30() {
        }

        /// <summary>
        /// Static so the number can be read without an instance. Several classes here have
        /// identical fields and read bodies, so this value is what sets them apart.
        /// </summary>
        public static int getCode() {
            return 18206;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // The byte is stored exactly as read, and no range check is made here.
            isSet = proto_util.readUByte(msdata);
        }
    }
    public class AuctionHousePasswdModifyMsg_71_33:BaseProto
    {
        public ushort code;

        public AuctionHousePasswdModifyMsg_71_33() {
        }

        public static int getCode() {
            return 18209;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
    public class AuctionHousePasswdSetMsg_71_31:BaseProto
    {
        public ushort code;

        public AuctionHousePasswdSetMsg_71_31() {
        }

        public static int getCode() {
            return 18207;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
    public class AuctionHouseSaleAgainMsg_71_12:BaseProto
    {
        public ushort code;

        public AuctionHouseSaleAgainMsg_71_12() {
        }

        public static int getCode() {
            return 18188;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
    public class AuctionHouseSaleInfoMsg_71_3:BaseProto
    {
        public ushort num;
        public uint minPrice;
        public uint maxPrice;
        public uint avePrice;
        public uint priceLimit;

        public AuctionHouseSaleInfoMsg_71_3() {
        }

        public static int getCode() {
            return 18179;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // Five values are read back to back: the ushort num, then four uints. Swapping two of
            // these calls would put one price into another field without raising any error.
            num = proto_util.readUShort(msdata);
            minPrice = proto_util.readUInt(msdata);
            maxPrice = proto_util.readUInt(msdata);
            avePrice = proto_util.readUInt(msdata);
            priceLimit = proto_util.readUInt(msdata);
        }
    }
    public class AuctionHouseSaleMsg_71_4:BaseProto
    {
        public ushort code;

        public AuctionHouseSaleMsg_71_4() {
        }

        public static int getCode() {
            return 18180;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
    public class AuctionHouseSaleOffMsg_71_10:BaseProto
    {
        public ushort code;

        public AuctionHouseSaleOffMsg_71_10() {
        }

        public static int getCode() {
            return 18186;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
    public class AuctionHouseSearchMsg_71_11:BaseProto
    {
        public byte tag; /* 1:拍卖行兑换; 2:交易所兑换 */
        public byte type;
        public byte subtype; /* 拍卖行搜索子类型，0级以下默认0；1为武器和防具；2为宝石；3为消耗品；4为杂七杂八 */
        public byte filter;
        public List<PCustomDataType.PAuctionHouse> items;

        public AuctionHouseSearchMsg_71_11() {
            // Created here so that readLoop at the end of read gets a non-null list to fill.
            items = new List<PCustomDataType.PAuctionHouse>();
        }

        public static int getCode() {
            return 18187;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // The four byte fields come first, and all of them must be read before the item
            // records, which start right after filter.
            tag = proto_util.readUByte(msdata);
            type = proto_util.readUByte(msdata);
            subtype = proto_util.readUByte(msdata);
            filter = proto_util.readUByte(msdata);
            PCustomDataType.PAuctionHouse.readLoop(msdata, items);
        }
    }
    public class AuctionHouseTradeLogMsg_71_8:BaseProto
    {
        public List<PCustomDataType.PTradeLog> saleLog;
        public List<PCustomDataType.PTradeLog> buyLog;

        public AuctionHouseTradeLogMsg_71_8() {
            saleLog = new List<PCustomDataType.PTradeLog>();
            buyLog = new List<PCustomDataType.PTradeLog>();
        }

        public static int getCode() {
            return 18184;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // Both lists come from the same stream, and saleLog must be read first because the
            // buyLog records begin only where the saleLog records end.
            PCustomDataType.PTradeLog.readLoop(msdata, saleLog);
            PCustomDataType.PTradeLog.readLoop(msdata, buyLog);
        }
    }
}
