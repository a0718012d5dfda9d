/*
 * Decodes a second form of spirit beast data: a level byte followed by seven lists, read one after
 * another in a fixed order. Two of them, growAdd and changeList, are plain unsigned-integer lists
 * read by proto_util.readLoopUInt. The rest are key-value lists read by PKeyValue.readLoop. Each
 * list begins where the previous one ended, so swapping two calls in read would mis-assign every
 * list after them.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 灵兽数据 输出
    /// </summary>
    public class WingInfoMsg_51_2
    {
        public byte level;
        public List<uint> growAdd;
        public List<PCustomDataType.PKeyValue> awakeAdd;
        public List<PCustomDataType.PKeyValue> changeAdd;
        public List<PCustomDataType.PKeyValue> growList;
        public List<uint> changeList;
        public List<PCustomDataType.PKeyValue> awakeBlessList;
        public List<PCustomDataType.PKeyValue> growDelta;

        public WingInfoMsg_51_2()
        {
            // All seven lists are created here because read only fills existing instances and
            // never assigns new ones.
            this.growAdd = new List<uint>();
            this.awakeAdd = new List<PCustomDataType.PKeyValue>();
            this.changeAdd = new List<PCustomDataType.PKeyValue>();
            this.growList = new List<PCustomDataType.PKeyValue>();
            this.changeList = new List<uint>();
            this.awakeBlessList = new List<PCustomDataType.PKeyValue>();
            this.growDelta = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode()
        {
            return 13058;
        }

        public void read(MemoryStream msdata)
        {
            this.level = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, this.growAdd);
            PCustomDataType.PKeyValue.readLoop(msdata, this.awakeAdd);
            PCustomDataType.PKeyValue.readLoop(msdata, this.changeAdd);
            PCustomDataType.PKeyValue.readLoop(msdata, this.growList);
            proto_util.readLoopUInt(msdata, this.changeList);
            PCustomDataType.PKeyValue.readLoop(msdata, this.awakeBlessList);
            PCustomDataType.PKeyValue.readLoop(msdata, this.growDelta);
        }
    }
}
