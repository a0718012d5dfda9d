/*
 * Decodes the full spirit beast data: level and star bytes, then talent, grow, bless, bless count
 * and bless expiry, then the skill key-value list and finally activeLvl. Here bless count comes
 * before bless expiry, the reverse of the advance reply. Because activeLvl follows the list, it is
 * read from wherever the stream stands once readLoop has consumed the skills.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 灵兽数据 输出
    /// </summary>
    public class WingInfoMsg_51_1 : BaseProto
    {
        public byte lvl;
        public byte star;
        public uint talent;
        public uint grow;
        public uint bless;
        public uint blessCount;
        public uint blessExpire;
        public List<PCustomDataType.PKeyValue> skillList;
        public byte activeLvl;

        public WingInfoMsg_51_1()
        {
            // Created here because read fills this list through readLoop instead of assigning it.
            this.skillList = new List<PCustomDataType.PKeyValue>();
        }

        public static int getCode()
        {
            return 13057;
        }

        public void read(MemoryStream msdata)
        {
            this.lvl = proto_util.readUByte(msdata);
            this.star = proto_util.readUByte(msdata);
            this.talent = proto_util.readUInt(msdata);
            this.grow = proto_util.readUInt(msdata);
            this.bless = proto_util.readUInt(msdata);
            this.blessCount = proto_util.readUInt(msdata);
            this.blessExpire = proto_util.readUInt(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, this.skillList);
            this.activeLvl = proto_util.readUByte(msdata);
        }
    }
}
