/*
 * Decodes one page of qualifying rank entries: page, pageSum and myRank come first, then
 * PKwQualifyRank entries fill list.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class KingWarQualifyRankMsg_65_3 : BaseProto
    {
        public List<PKwQualifyRank> list;
        public byte page;
        public byte pageSum;
        public ushort myRank;

        public KingWarQualifyRankMsg_65_3()
        {
            this.list = new List<PKwQualifyRank>();
        }

        public static int getCode() => 
            0x4103;

        public void read(MemoryStream msdata)
        {
            // The stream order differs from the field declaration order: the three scalars are
            // read before the list, even though list is declared first.
            this.page = proto_util.readUByte(msdata);
            this.pageSum = proto_util.readUByte(msdata);
            this.myRank = proto_util.readUShort(msdata);
            PKwQualifyRank.readLoop(msdata, this.list);
        }
    }
}
