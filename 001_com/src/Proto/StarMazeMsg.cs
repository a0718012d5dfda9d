/*
 * Declares the Proto messages of group 74. Each pairs a static getCode, equal to 74 * 256 plus the
 * class name's last number (18944 + 8 = 18952 for StarMazeActivityInfoMsg_74_8), with a read that
 * fills the public fields from a MemoryStream in declared order. Scalars come from proto_util, and
 * repeated records come from the readLoop helpers of PCustomDataType types, which fill lists
 * allocated in each constructor. StarMazeEnterMsg_74_1 and StarMazeEnterPortalMsg_74_2 have
 * identical bodies and differ only in the number getCode returns.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
namespace Proto
{
    public class StarMazeActivityInfoMsg_74_8:BaseProto
    {
        public uint remainTime;
        public List<PCustomDataType.PStarMazeInfo> list;

        public StarMazeActivityInfoMsg_74_8() {
            list = new List<PCustomDataType.PStarMazeInfo>();
        }

        public static int getCode() {
            return 18952;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // remainTime precedes the record list in the stream, so it is read before readLoop
            // starts on list.
            remainTime = proto_util.readUInt(msdata);
            PCustomDataType.PStarMazeInfo.readLoop(msdata, list);
        }
    }
    public class StarMazeEnterMsg_74_1:BaseProto
    {
        public ushort code;

        public StarMazeEnterMsg_74_1() {
        }

        public static int getCode() {
            return 18945;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
    public class StarMazeEnterPortalMsg_74_2:BaseProto
    {
        public ushort code;

        public StarMazeEnterPortalMsg_74_2() {
        }

        public static int getCode() {
            return 18946;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
        }
    }
    public class StarMazeExchangeInfoMsg_74_4:BaseProto
    {
        public List<PCustomDataType.PKeyValue> info;

        public StarMazeExchangeInfoMsg_74_4() {
            info = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode() {
            return 18948;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // The whole message body is a single record list, with no scalar field ahead of it.
            PCustomDataType.PKeyValue.readLoop(msdata, info);
        }
    }
    public class StarMazeExchangeMsg_74_3:BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PGoodsSimple> reward;

        public StarMazeExchangeMsg_74_3() {
            reward = new List<PCustomDataType.PGoodsSimple>();
        }

        public static int getCode() {
            return 18947;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
        }
    }
    public class StarMazeIsInActivityMsg_74_7:BaseProto
    {
        public byte info; /* 1表示可以进入，0表示不可以进入 */

        public StarMazeIsInActivityMsg_74_7() {
        }

        public static int getCode() {
            return 18951;
        }

        // from binary.
        public void read(MemoryStream msdata) {
            // The byte is kept as read, and values other than 0 and 1 are not rejected here.
            info = proto_util.readUByte(msdata);
        }
    }
}
