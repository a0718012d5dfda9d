/*
 * Decodes the flower-sending effect broadcast. read pulls the effect id, type, count, sender id
 * and name, receiver id and name, message words and big-flower byte, then fills awardGoods from
 * what follows. Each read starts where the previous one stopped, so this sequence must match the
 * stream exactly.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 送花特效 输出
    /// </summary>
    public class FlowerEffectMsg_52_9 : BaseProto
    {
        public uint effectId;
        public byte type;
        public uint num;
        public ulong sendId;
        public string sendName;
        public ulong recvId;
        public string recvName;
        public string words;
        public byte bigFlower;
        public List<PCustomDataType.PGoodsSimple> awardGoods;

        public FlowerEffectMsg_52_9()
        {
            // The strings start empty, so an instance that has not been read yet holds no null
            // names or words.
            this.sendName = string.Empty;
            this.recvName = string.Empty;
            this.words = string.Empty;
            // read hands this list to PGoodsSimple.readLoop instead of assigning a new one, so it
            // must exist before read runs.
            this.awardGoods = new List<PCustomDataType.PGoodsSimple>();
        }

        public static int getCode()
        {
            return 13321;
        }

        public void read(MemoryStream msdata)
        {
            this.effectId = proto_util.readUInt(msdata);
            this.type = proto_util.readUByte(msdata);
            this.num = proto_util.readUInt(msdata);
            this.sendId = proto_util.readULong(msdata);
            this.sendName = proto_util.readString(msdata);
            this.recvId = proto_util.readULong(msdata);
            this.recvName = proto_util.readString(msdata);
            this.words = proto_util.readString(msdata);
            this.bigFlower = proto_util.readUByte(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, this.awardGoods);
        }
    }
}
