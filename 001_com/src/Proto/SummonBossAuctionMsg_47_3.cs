/*
 * Decodes message 47_3, whose code 12035 equals 47*256 + 3, by reading a ushort code, then the
 * uint seqId and the uint price, strictly in that order.
 */
using System.IO;

namespace Proto
{
    /*请求散仙拍卖*/
    public class SummonBossAuctionMsg_47_3 {
        public ushort code;//请求结果
        public uint seqId;//召唤师编号
        public uint price;//召唤师当前价格
        
        public static int getCode() {
            return 12035;
        }
        public void read(MemoryStream msdata) {
            code = proto_util.readUShort(msdata);
            seqId = proto_util.readUInt(msdata);
            price = proto_util.readUInt(msdata);
        }
    }
}
