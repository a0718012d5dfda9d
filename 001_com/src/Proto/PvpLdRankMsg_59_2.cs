/*
 * Decodes two bytes, page and sum, and then a list of PPvpLdRank entries from a MemoryStream.
 * getCode returns 0x3b02, which is 59 * 256 + 2.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;
    using Sys = System;

    public class PvpLdRankMsg_59_2 : BaseProto
    {
        public byte page;
        public byte sum;
        public List<PPvpLdRank> rank = new List<PPvpLdRank>();

        public static int getCode()
        {
            return 0x3b02;
        }

        public void read(MemoryStream msdata)
        {
            this.page = proto_util.readUByte(msdata);
            this.sum = proto_util.readUByte(msdata);
            // The rank list is read last, once both single-byte fields have been consumed.
            PPvpLdRank.readLoop(msdata, this.rank);
        }
    }
}
