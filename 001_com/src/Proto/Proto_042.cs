/*
 * Decodes the module 42 messages that the server sends to the client from a MemoryStream. Each
 * class pairs a static getCode, which returns 42*256 plus the sub-number in its name, with a read
 * that pulls fields in declared order. List fields are created in the constructor so that read has
 * non-null targets to fill.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TitleInfoMsg_42_1: BaseProto
    {
        //称号信息
        //send to client->42_1
        public List<uint> ids;
        public List<PCustomDataType.PKeyValue> lastInfo;
        
        public TitleInfoMsg_42_1()
        {
            ids = new List<uint>();
            lastInfo = new List<PCustomDataType.PKeyValue>();
        }
        public static int getCode()
        {
            // Worked value: 42*256 + 1 = 10753, which matches the 42_1 suffix; the sibling classes
            // return 10754 and 10755.
            return 10753;
        }
        public void read(MemoryStream msdata)
        {
            // The two lists sit back to back in the stream, so ids must be fully consumed before
            // lastInfo starts, and the sender must write them in the same order.
            proto_util.readLoopUInt(msdata,ids);
            PCustomDataType.PKeyValue.readLoop(msdata, lastInfo);
        }
    }
    public class TitlePutOnOffMsg_42_2: BaseProto
    {
        //挂载称号
        //send to client->42_2
        public ushort code;
        public byte op;
        public uint titleId;
        
        public static int getCode()
        {
            return 10754;
        }
        public void read(MemoryStream msdata)
        {
            // Fixed-width fields are read in sequence: ushort code, then the op byte, then uint
            // titleId. Reordering these lines would misalign every value after the first.
            code = proto_util.readUShort(msdata);
            op = proto_util.readUByte(msdata);
            titleId = proto_util.readUInt(msdata);
        }
    }
    public class TitleConsumeDiamMsg_42_3: BaseProto
    {
        //请求消耗钻石
        //send to client->42_3
        public uint consumeDiam;
        
        public static int getCode()
        {
            return 10755;
        }
        public void read(MemoryStream msdata)
        {
            consumeDiam = proto_util.readUInt(msdata);
        }
    }
}
